/*
 * Gathers the parts of one flow class, keyed by its name: the constructor fetches the flow's map
 * item from a cache, then builds field, pattern and pin helpers that each get a reference back to
 * this container, and wrapper-class containers built from the name alone.
 */
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppBuilder.Generator.WrapperClassParts;
using System.CodeDom;

namespace DALVIZO.AppBuilder.Generator.FlowClassParts
{
    public class AppFlowClassContainer
    {
        public string FlowClassName { get; set; }
        public AppFlowMapItem FlowMapItem { get; set; }
        public AppFlowCodeClassFields CodeClassFields { get; private set; }
        public AppFlowFlowClassFields FlowClassFields { get; private set; }
        public AppFlowWrapperClassFields WrapperClassFields { get; set; }
        public AppPatternClassFields PatternClassFields { get; private set; }
        public AppWrapperClassContainers WrapperClassContainers { get; private set; }
        public AppFlowCodeClassInputPins FlowClassInputPins { get; set; }
        public AppFlowCodeClassOutputPins FlowClassOutputPins { get; set; }

        public AppFlowClassContainer(string flowClassName)
        {
            FlowClassName = flowClassName;

            // Set before any helper below is built, so a helper reading it through the container
            // while it is being built finds it set.
            FlowMapItem = AppFlowMapItemsCache.GetFlowMapItem(null, FlowClassName);
            CodeClassFields = new AppFlowCodeClassFields(this);
            FlowClassFields = new AppFlowFlowClassFields(this);
            WrapperClassFields = new AppFlowWrapperClassFields(this);
            PatternClassFields = new AppPatternClassFields(this);
            WrapperClassContainers = new AppWrapperClassContainers(FlowClassName);

            // The pins are built after every field helper, so any pin helper reading those through
            // the container sees them set.
            FlowClassInputPins = new AppFlowCodeClassInputPins(this);
            FlowClassOutputPins = new AppFlowCodeClassOutputPins(this);
        }
    }
}
