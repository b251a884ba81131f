/*
 * Appends a generated BuildInstances() method to AppBuilderDefinition.Instance.FileContent, then
 * raises DefaultOutputPin. The emitted body first delegates to SingleInstances, if any step
 * definition is marked IsSingleInstance. It then calls BuildInstances(this) on each root flow
 * property, passing the AppBuilder itself.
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
    /// Make region 'AppBuilder.BuildInstances' (Add lines for each instance into the file AppBuilder.cs) ...
    /// </summary>
    public class MakeAppBuilderBuildInstances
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

            appBuilderDefinition.AddMessage(AppMessages.Debug, "AppBuilder: Make BuildInstances method ...");

            appBuilderDefinition.FileContent.Add(string.Empty);
            appBuilderDefinition.FileContent.Add("\t\t#region BuildInstances");
            appBuilderDefinition.FileContent.Add("\t\tpublic void BuildInstances()");
            appBuilderDefinition.FileContent.Add("\t\t{");

            // The filter is the same one used by the Ctor, Properties, Configure and Initialize
            // steps. So the SingleInstances property, its creation and every call on it are
            // emitted together or not at all.
            var stepDefinitions = AppDefinition.Instance.GlobalStepDefinitions.Collection.Values
                .Where(w => w.IsSingleInstance)
                .ToList()
                ;

            // With no single-instance steps, the SingleInstances property is never declared, so
            // this call line must be left out.
            if (stepDefinitions.Count != 0)
            {
                appBuilderDefinition.FileContent.Add("\t\t\tthis.SingleInstances.BuildInstances(this);");
            }

            // The flow lines follow the SingleInstances line in the cached list order. An empty
            // cache leaves only the optional SingleInstances call.
            foreach (var flowMapItem in Cache<List<AppFlowMapItem>>.Value)
            {
                appBuilderDefinition.FileContent.Add("\t\t\tthis." + flowMapItem.TypeName + "Instance.BuildInstances(this);");
            }

            appBuilderDefinition.FileContent.Add("\t\t}");
            appBuilderDefinition.FileContent.Add("\t\t#endregion");

            // The event must have a handler, because it is invoked without a null check.
            DefaultOutputPin();
        }
    }
}
