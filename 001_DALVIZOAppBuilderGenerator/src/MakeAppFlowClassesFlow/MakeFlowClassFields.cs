/*
 * Writes one auto-property per sub flow field inside a region, then always raises
 * DefaultOutputPin. When the container has no sub flow fields, the region is left out entirely.
 * Each property has a private setter, so only code inside the generated class can assign it.
 */
namespace DALVIZO.AppBuilder.Generator.MakeAppFlowClassesFlow
{
    using System;
    using System.Collections.Generic;
    using DALVIZO.AppBuilder.Generator.DataTypes;
    using DALVIZO.AppBuilder.Generator.FlowClassParts;
    using DALVIZO.AppBuilder.Generator.Helpers;
    using DALVIZO.AppDesigner.Contracts.Enumerators;

    public class MakeFlowClassFields
    {
        public void DefaultInputPin(AppFlowClassContainer flowClassContainer)
        {
            if (flowClassContainer.FlowClassFields.Collection.Count != 0)
            {
                AppBuilderDefinition appBuilderDefinition = AppBuilderDefinition.Instance;
                IList<string> fileContent = appBuilderDefinition.FileContent;

                // Make flow class fields ...
                fileContent.Add("\t\t#region Flow class fields from flow chart");

                foreach (DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItem flowMapItem in flowClassContainer.FlowClassFields.Collection)
                {
                    appBuilderDefinition.AddMessage(
                        AppMessages.Debug,
                        string.Format("Flow class '{0}': Make flow class field '{1}'.",
                        flowClassContainer.FlowClassName, flowMapItem.ToInstanceNameString()));

                    // For a field of type T this gives "public T name { get; private set; }". The
                    // name comes from ToInstanceNameString.
                    fileContent.Add("\t\tpublic " + flowMapItem.TypeName + " " + flowMapItem.ToInstanceNameString() + " { get; private set; }");
                }

                fileContent.Add("\t\t#endregion");
                fileContent.Add(string.Empty);
            }

            // Invoke default output pin.
            this.DefaultOutputPin(flowClassContainer);
        }

        public event Action<AppFlowClassContainer> DefaultOutputPin;
    }
}
