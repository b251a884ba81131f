/*
 * Appends a generated Initialize(object value) method to
 * AppBuilderDefinition.Instance.FileContent, then raises DefaultOutputPin. The emitted body passes
 * value first to SingleInstances, when any step definition has IsSingleInstance set. It then
 * passes it to each root flow instance listed in Cache<List<AppFlowMapItem>>.Value, in list order.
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
    /// Make region 'AppBuilder.Initialize' (Add lines for each instance into the file AppBuilder.cs) ...
    /// </summary>
    public class MakeAppBuilderInitialize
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

            appBuilderDefinition.AddMessage(AppMessages.Debug, "AppBuilder: Make Initialize method ...");

            // The blank line separates this method from the region the previous step appended.
            appBuilderDefinition.FileContent.Add(string.Empty);
            appBuilderDefinition.FileContent.Add("\t\t#region Initialize");
            appBuilderDefinition.FileContent.Add("\t\tpublic void Initialize(object value)");
            appBuilderDefinition.FileContent.Add("\t\t{");

            // The filter matches the one in the Ctor and Properties steps. That keeps this call
            // consistent with whether SingleInstances exists.
            var stepDefinitions = AppDefinition.Instance.GlobalStepDefinitions.Collection.Values
                .Where(w => w.IsSingleInstance)
                .ToList()
                ;

            // The line is skipped when the count is zero, because then no SingleInstances property
            // is generated.
            if (stepDefinitions.Count != 0)
            {
                appBuilderDefinition.FileContent.Add("\t\t\tthis.SingleInstances.Initialize(value);");
            }

            // Each cached item yields one call line. With an empty cache and no single instances,
            // the generated method body is empty.
            foreach (var flowMapItem in Cache<List<AppFlowMapItem>>.Value)
            {
                // For a TypeName of Orders this emits "this.OrdersInstance.Initialize(value);".
                appBuilderDefinition.FileContent.Add("\t\t\tthis." + flowMapItem.TypeName + "Instance.Initialize(value);");
            }

            appBuilderDefinition.FileContent.Add("\t\t}");
            appBuilderDefinition.FileContent.Add("\t\t#endregion");

            DefaultOutputPin();
        }
    }
}
