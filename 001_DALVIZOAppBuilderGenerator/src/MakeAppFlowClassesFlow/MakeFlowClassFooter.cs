/*
 * Closes the class brace and region opened by MakeFlowClassHeader in the shared FileContent, then
 * raises DefaultOutputPin. A blank separator line follows, except after the last flow class
 * container.
 */
namespace DALVIZO.AppBuilder.Generator.MakeAppFlowClassesFlow
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using DALVIZO.AppBuilder.Generator.DataTypes;
    using DALVIZO.AppBuilder.Generator.FlowClassParts;
    using DALVIZO.AppDesigner.Contracts.Enumerators;

    public class MakeFlowClassFooter
    {
        public void DefaultInputPin(AppFlowClassContainer flowClassContainer)
        {
            AppBuilderDefinition appBuilderDefinition = AppBuilderDefinition.Instance;
            appBuilderDefinition.AddMessage(
                AppMessages.Debug,
                string.Format("Flow class '{0}': Make footer ...", flowClassContainer.FlowClassName));
            IList<string> fileContent = appBuilderDefinition.FileContent;

            // Make footer (class) ...
            fileContent.Add("\t}");
            fileContent.Add("\t#endregion");
            // Compares this container with the last value in FlowClassContainers, so the final
            // generated class is not followed by an empty line.
            if (AppBuilderDefinition.Instance.FlowClassContainers.Collection.Values.Last() != flowClassContainer)
                fileContent.Add(string.Empty); // add a separation space

            // Invoke default output pin.
            this.DefaultOutputPin(flowClassContainer);
        }

        public event Action<AppFlowClassContainer> DefaultOutputPin;
    }
}
