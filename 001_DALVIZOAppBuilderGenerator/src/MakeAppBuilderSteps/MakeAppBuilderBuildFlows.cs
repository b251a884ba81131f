/*
 * Appends a generated BuildFlows() method to AppBuilderDefinition.Instance.FileContent, with one
 * call per root flow taken from Cache<List<AppFlowMapItem>>.Value, then raises DefaultOutputPin.
 * Unlike the BuildInstances, Configure and Initialize steps, it emits no call on SingleInstances.
 */
using System;
using System.Collections.Generic;

using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppBuilder.Generator.DataTypes;
using DALVIZO.AppDesigner.Contracts.Enumerators;

namespace DALVIZO.AppBuilder.Generator.MakeAppBuilderSteps
{
    /// <summary>
    /// Make region 'AppBuilder.BuildFlows' (Add lines for each instance into the file AppBuilder.cs) ...
    /// </summary>
    public class MakeAppBuilderBuildFlows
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

            appBuilderDefinition.AddMessage(AppMessages.Debug, "AppBuilder: Make BuildFlows method ...");

            appBuilderDefinition.FileContent.Add(string.Empty);
            appBuilderDefinition.FileContent.Add("\t\t#region BuildFlows");
            appBuilderDefinition.FileContent.Add("\t\tpublic void BuildFlows()");
            appBuilderDefinition.FileContent.Add("\t\t{");

            // Each cached flow map item yields exactly one call line. An empty list gives an empty
            // method body.
            foreach (var flowMapItem in Cache<List<AppFlowMapItem>>.Value)
            {
                // For a TypeName of Orders this emits "this.OrdersInstance.BuildFlows();". That
                // matches the TypeName + "Instance" property declared by MakeAppBuilderProperties.
                appBuilderDefinition.FileContent.Add("\t\t\tthis." + flowMapItem.TypeName + "Instance.BuildFlows();");
            }

            appBuilderDefinition.FileContent.Add("\t\t}");
            appBuilderDefinition.FileContent.Add("\t\t#endregion");

            DefaultOutputPin();
        }
    }
}
