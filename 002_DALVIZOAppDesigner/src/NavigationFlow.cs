/*
 * Builds the navigation part of the app from nine sub-flows and chains them. A flow map item
 * request sets the navigation target, which renders the navigation bar, then the tool bar buttons,
 * then the flow chart. After that it reselects the flow chart item and then the map item, where
 * the chain ends in a terminator. Pin navigations, both to a pin and to the parent by pin, join
 * the chain at the navigation bar render. The constructor creates the sub-flows, and
 * BuildInstances, BuildFlows, Configure and Initialize pass through to each one in the same order.
 */
using DALVIZO.AppDesigner.Core.Patterns;

namespace DALVIZO.AppDesigner
{
    public class NavigationFlow
    {
        /// <summary>
        /// This is the end of the chain, so ReSelectMapItemFlow's TriggerOut has a subscriber.
        /// </summary>
        public Terminator _TerminateAnything = null;
        public RenderFlowChartFlow RenderFlowChartFlowInstance { get; private set; }
        public RenderNavigationBarFlow RenderNavigationBarFlowInstance { get; private set; }
        public ReSelectFlowChartItemFlow ReSelectFlowChartItemFlowInstance { get; private set; }
        public SetNavigationTargetByFlowMapItemFlow SetNavigationTargetByFlowMapItemFlowInstance { get; private set; }
        public RenderToolBarButtons RenderToolBarButtonsInstance { get; private set; }
        public NavigateToFlowMapItemFlow NavigateToFlowMapItemFlowInstance { get; private set; }
        public NavigateToPinItemFlow NavigateToPinItemFlowInstance { get; private set; }
        public NavigateToParentByPinItemFlow NavigateToParentByPinItemFlowInstance { get; private set; }
        public ReSelectMapItemFlow ReSelectMapItemFlowInstance { get; private set; }
        /// <summary>
        /// The sub-flows are created here rather than in BuildInstances, so every Instance property
        /// is set as soon as this object exists.
        /// </summary>
        public NavigationFlow()
        {
            RenderFlowChartFlowInstance = new RenderFlowChartFlow();
            RenderNavigationBarFlowInstance = new RenderNavigationBarFlow();
            ReSelectFlowChartItemFlowInstance = new ReSelectFlowChartItemFlow();
            SetNavigationTargetByFlowMapItemFlowInstance = new SetNavigationTargetByFlowMapItemFlow();
            RenderToolBarButtonsInstance = new RenderToolBarButtons();
            NavigateToFlowMapItemFlowInstance = new NavigateToFlowMapItemFlow();
            NavigateToPinItemFlowInstance = new NavigateToPinItemFlow();
            NavigateToParentByPinItemFlowInstance = new NavigateToParentByPinItemFlow();
            ReSelectMapItemFlowInstance = new ReSelectMapItemFlow();
        }
        public void BuildInstances(AppBuilder appBuilder)
        {
            // The terminator is created here, so BuildFlows must follow BuildInstances or the
            // subscription to the terminator fails.
            _TerminateAnything = new Terminator();

            RenderFlowChartFlowInstance.BuildInstances(appBuilder);
            RenderNavigationBarFlowInstance.BuildInstances(appBuilder);
            ReSelectFlowChartItemFlowInstance.BuildInstances(appBuilder);
            SetNavigationTargetByFlowMapItemFlowInstance.BuildInstances(appBuilder);
            RenderToolBarButtonsInstance.BuildInstances(appBuilder);
            NavigateToFlowMapItemFlowInstance.BuildInstances(appBuilder);
            NavigateToPinItemFlowInstance.BuildInstances(appBuilder);
            NavigateToParentByPinItemFlowInstance.BuildInstances(appBuilder);
            ReSelectMapItemFlowInstance.BuildInstances(appBuilder);
        }
        public void BuildFlows()
        {
            // Each line joins one sub-flow's output to the next one's input. The lines are listed
            // out of chain order, but the order of subscription does not change which handler an
            // event reaches.
            RenderFlowChartFlowInstance.TriggerOut += ReSelectFlowChartItemFlowInstance.TriggerIn;
            RenderNavigationBarFlowInstance.TriggerOut += RenderToolBarButtonsInstance.TriggerIn;
            ReSelectFlowChartItemFlowInstance.TriggerOut += ReSelectMapItemFlowInstance.TriggerIn;
            SetNavigationTargetByFlowMapItemFlowInstance.TriggerOut += RenderNavigationBarFlowInstance.TriggerIn;
            RenderToolBarButtonsInstance.TriggerOut += RenderFlowChartFlowInstance.TriggerIn;
            // This is the only link that carries data. The flow map item is handed to
            // SetNavigationTargetByFlowMapItemFlow.FlowMapItem, which raises its TriggerOut once a
            // filter lets the item through.
            NavigateToFlowMapItemFlowInstance.FlowMapItem += SetNavigationTargetByFlowMapItemFlowInstance.FlowMapItem;
            // Pin navigations bypass the target setter and start at the navigation bar render.
            NavigateToPinItemFlowInstance.TriggerOut += RenderNavigationBarFlowInstance.TriggerIn;
            NavigateToParentByPinItemFlowInstance.TriggerOut += RenderNavigationBarFlowInstance.TriggerIn;
            ReSelectMapItemFlowInstance.TriggerOut += _TerminateAnything.DefaultInputPin;

            // Each sub-flow now wires its own parts. The cross-flow links above need only the
            // sub-flow objects, which exist from construction.
            RenderFlowChartFlowInstance.BuildFlows();
            RenderNavigationBarFlowInstance.BuildFlows();
            ReSelectFlowChartItemFlowInstance.BuildFlows();
            SetNavigationTargetByFlowMapItemFlowInstance.BuildFlows();
            RenderToolBarButtonsInstance.BuildFlows();
            NavigateToFlowMapItemFlowInstance.BuildFlows();
            NavigateToPinItemFlowInstance.BuildFlows();
            NavigateToParentByPinItemFlowInstance.BuildFlows();
            ReSelectMapItemFlowInstance.BuildFlows();
        }
        /// <summary>
        /// The same value goes to every sub-flow. For NavigateToFlowMapItemFlow,
        /// NavigateToPinItemFlow and SetNavigationTargetByFlowMapItemFlow, the method is empty.
        /// </summary>
        public void Configure(object value)
        {
            RenderFlowChartFlowInstance.Configure(value);
            RenderNavigationBarFlowInstance.Configure(value);
            ReSelectFlowChartItemFlowInstance.Configure(value);
            SetNavigationTargetByFlowMapItemFlowInstance.Configure(value);
            RenderToolBarButtonsInstance.Configure(value);
            NavigateToFlowMapItemFlowInstance.Configure(value);
            NavigateToPinItemFlowInstance.Configure(value);
            NavigateToParentByPinItemFlowInstance.Configure(value);
            ReSelectMapItemFlowInstance.Configure(value);
        }
        public void Initialize(object value)
        {
            RenderFlowChartFlowInstance.Initialize(value);
            RenderNavigationBarFlowInstance.Initialize(value);
            ReSelectFlowChartItemFlowInstance.Initialize(value);
            SetNavigationTargetByFlowMapItemFlowInstance.Initialize(value);
            RenderToolBarButtonsInstance.Initialize(value);
            NavigateToFlowMapItemFlowInstance.Initialize(value);
            NavigateToPinItemFlowInstance.Initialize(value);
            NavigateToParentByPinItemFlowInstance.Initialize(value);
            ReSelectMapItemFlowInstance.Initialize(value);
        }
    }
}
