/*
 * Appends a generated Configure(object value) method to AppBuilderDefinition.Instance.FileContent,
 * then raises DefaultOutputPin. The emitted body forwards the same value first to SingleInstances,
 * when any step definition is marked IsSingleInstance. It then forwards it to each root flow
 * instance from Cache<List<AppFlowMapItem>>.Value.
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
    /// Make region 'AppBuilder.Configure' (Add lines for each instance into the file AppBuilder.cs) ...
    /// </summary>
    public class MakeAppBuilderConfigure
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

            appBuilderDefinition.AddMessage(AppMessages.Debug, "AppBuilder: Make Configure method ...");

            appBuilderDefinition.FileContent.Add(string.Empty);
            appBuilderDefinition.FileContent.Add("\t\t#region Configure");
            // The generated parameter is named value. Every call line below forwards it by that
            // name.
            appBuilderDefinition.FileContent.Add("\t\tpublic void Configure(object value)");
            appBuilderDefinition.FileContent.Add("\t\t{");

            // The list is rebuilt here, not shared with the other steps. It only serves to decide
            // whether the SingleInstances call is needed.
            var stepDefinitions = AppDefinition.Instance.GlobalStepDefinitions.Collection.Values
                .Where(w => w.IsSingleInstance)
                .ToList()
                ;

            // Zero single-instance steps means the AppBuilder has no SingleInstances property, so
            // no call is written.
            if (stepDefinitions.Count != 0)
            {
                appBuilderDefinition.FileContent.Add("\t\t\tthis.SingleInstances.Configure(value);");
            }

            foreach (var flowMapItem in Cache<List<AppFlowMapItem>>.Value)
            {
                // For a TypeName of Orders this emits "this.OrdersInstance.Configure(value);".
                // There is one line per cached item, in list order.
                appBuilderDefinition.FileContent.Add("\t\t\tthis." + flowMapItem.TypeName + "Instance.Configure(value);");
            }

            appBuilderDefinition.FileContent.Add("\t\t}");
            appBuilderDefinition.FileContent.Add("\t\t#endregion");

            // The event is raised without a null check, so a handler must be attached.
            DefaultOutputPin();
        }
    }
}
