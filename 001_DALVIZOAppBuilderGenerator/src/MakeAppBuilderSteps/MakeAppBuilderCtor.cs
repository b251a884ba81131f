/*
 * Appends the generated parameterless AppBuilder constructor to
 * AppBuilderDefinition.Instance.FileContent, then raises DefaultOutputPin. The constructor creates
 * an AppSingleInstances object, only if some step definition is marked IsSingleInstance, and then
 * one object per cached root flow. Each object is assigned to the property that
 * MakeAppBuilderProperties declares under the same name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppBuilder.Generator.DataTypes;
using DALVIZO.AppDesigner.Contracts.Enumerators;

namespace DALVIZO.AppBuilder.Generator.MakeAppBuilderSteps
{
    /// <summary>
    /// Make region 'AppBuilder.Ctor' (Add lines for each instance into the file AppBuilder.cs) ...
    /// </summary>
    public class MakeAppBuilderCtor
    {
        #region DefaultOutputPin
        /// <summary>
        /// Event: DefaultOutputPin
        /// </summary>
        public event Action DefaultOutputPin;
        #endregion

        /// <summary>
        /// Method: DefaultInputPin
        /// </summary>
        public void DefaultInputPin()
        {
            var appBuilderDefinition = AppBuilderDefinition.Instance;

            appBuilderDefinition.AddMessage(AppMessages.Debug, "AppBuilder: Make ctor ...");

            // The format places {0} as the property name and {1} as the type. For example,
            // ("OrdersInstance", "Orders") gives "this.OrdersInstance = new Orders();".
            var instanceIntro = "\t\t\tthis.{0} = new {1}();";

            // This region starts without the blank line the later method steps add, so it sits
            // directly after the properties region. That region ends with its own empty line.
            appBuilderDefinition.FileContent.Add("\t\t#region AppBuilder.Ctor()");
            appBuilderDefinition.FileContent.Add("\t\tpublic AppBuilder()");
            appBuilderDefinition.FileContent.Add("\t\t{");

            var stepDefinitions = AppDefinition.Instance.GlobalStepDefinitions.Collection.Values
                .Where(w => w.IsSingleInstance)
                .ToList()
                ;

            // The AppSingleInstances creation is written under the same IsSingleInstance filter
            // that decides whether the SingleInstances property exists.
            if (stepDefinitions.Count != 0)
            {
                appBuilderDefinition.FileContent.Add(string.Format(instanceIntro, "SingleInstances", "AppSingleInstances"));
            }

            foreach (var flowMapItem in Cache<List<AppFlowMapItem>>.Value)
            {
                // The flow type needs a parameterless constructor, because "new TypeName()" is
                // emitted with no arguments.
                appBuilderDefinition.FileContent.Add(string.Format(instanceIntro, flowMapItem.TypeName + "Instance", flowMapItem.TypeName));
            }

            // AppBuilderDefinition.Instance is the same object held in appBuilderDefinition, so
            // this closing brace lands in the same list.
            AppBuilderDefinition.Instance.FileContent.Add("\t\t}");
            appBuilderDefinition.FileContent.Add("\t\t#endregion");

            DefaultOutputPin();
        }
    }
}
