/*
 * Appends the AppBuilder properties region to AppBuilderDefinition.Instance.FileContent, then
 * raises DefaultOutputPin. It declares a SingleInstances property when any step definition is
 * marked IsSingleInstance, and one auto-property per root flow from
 * Cache<List<AppFlowMapItem>>.Value. The Ctor, BuildInstances, BuildFlows, Configure and
 * Initialize steps refer to these property names.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppBuilder.Generator.DataTypes;

namespace DALVIZO.AppBuilder.Generator.MakeAppBuilderSteps
{
    /// <summary>
    /// Make region 'AppBuilder.Properties' (Add lines for each property into the file AppBuilder.cs) ...
    /// </summary>
    public class MakeAppBuilderProperties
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
            // The doubled braces are escapes, so string.Format leaves a literal "{ get; set; }".
            // For example, ("Orders", "OrdersInstance") gives "public Orders OrdersInstance { get;
            // set; }".
            const string propertyCode = "\t\tpublic {0} {1} {{ get; set; }}";

            var appBuilderDefinition = AppBuilderDefinition.Instance;

            appBuilderDefinition.FileContent.Add("\t\t#region AppBuilder Properties (SingleInstances & Root flows)");

            var stepDefinitions = AppDefinition.Instance.GlobalStepDefinitions.Collection.Values
                .Where(w => w.IsSingleInstance)
                .ToList()
                ;

            // A zero count means no property is written. The other AppBuilder steps apply the same
            // check before referring to SingleInstances.
            if (stepDefinitions.Count != 0)
            {
                appBuilderDefinition.FileContent.Add(string.Format(propertyCode, "AppSingleInstances", "SingleInstances"));
            }

            // Each flow property is typed by TypeName and named TypeName + "Instance". Two items
            // with the same TypeName would therefore produce duplicate property names.
            foreach (var flowMapItem in Cache<List<AppFlowMapItem>>.Value)
            {
                //
                // ... Make an instance of the root flow ...
                //
                appBuilderDefinition.FileContent.Add(string.Format(propertyCode, flowMapItem.TypeName, flowMapItem.TypeName + "Instance"));
            }

            appBuilderDefinition.FileContent.Add("\t\t#endregion");
            // The trailing blank line separates the region from the constructor that follows,
            // because MakeAppBuilderCtor adds no leading blank line.
            appBuilderDefinition.FileContent.Add(string.Empty);

            DefaultOutputPin();
        }
    }
}
