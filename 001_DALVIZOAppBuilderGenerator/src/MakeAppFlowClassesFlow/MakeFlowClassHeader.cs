/*
 * Opens a region and a "public class" declaration named after the flow class, then raises
 * DefaultOutputPin. The opening brace is left open. The member builders must append after this
 * runs, and MakeFlowClassFooter writes the matching closing brace and #endregion.
 */
namespace DALVIZO.AppBuilder.Generator.MakeAppFlowClassesFlow
{
    using System;
    using DALVIZO.AppBuilder.Generator.DataTypes;
    using DALVIZO.AppBuilder.Generator.FlowClassParts;
    using DALVIZO.AppDesigner.Contracts.Enumerators;

    public class MakeFlowClassHeader
    {
        public void DefaultInputPin(AppFlowClassContainer flowClassContainer)
        {
            AppBuilderDefinition appBuilderDefinition = AppBuilderDefinition.Instance;
            appBuilderDefinition.AddMessage(
                AppMessages.Debug,
                string.Format("Flow class '{0}': Make header ...", flowClassContainer.FlowClassName));
            var fileContent = appBuilderDefinition.FileContent;

            // Make header (class) ...
            fileContent.Add("\t#region " + flowClassContainer.FlowClassName);
            fileContent.Add(string.Format("\tpublic class {0}", flowClassContainer.FlowClassName));
            fileContent.Add("\t{");

            // Invoke default output pin.
            this.DefaultOutputPin(flowClassContainer);
        }

        public event Action<AppFlowClassContainer> DefaultOutputPin;
    }
}
