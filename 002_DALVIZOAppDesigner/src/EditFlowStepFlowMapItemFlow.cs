/*
 * Lets the user edit a flow step item from several places in the designer. Double clicks on chart
 * step and chart title items, and edit clicks on two tree view item types, all feed one filter
 * that passes flow step items to the value-editing sub-flow. The edited item is queued, applied by
 * the updater, cached, and reduced to a trigger that raises TriggerOut. The sub-flow is wired at
 * the end of BuildFlows, after this flow has attached to its pins.
 */
namespace DALVIZO.AppDesigner {
    using DALVIZO.AppDesigner.Contracts.DataTypes;
    using DALVIZO.AppDesigner.Core.Patterns;
    using DALVIZO.AppDesigner.WPF.FlowChartItems;
    using DALVIZO.AppDesigner.WPF.Filters;
    using DALVIZO.AppDesigner.WPF.TreeViewItems;
    using DALVIZO.AppDesigner.WPF.Updaters;


    public class EditFlowStepFlowMapItemFlow {
        #region constructors and destructors
        public EditFlowStepFlowMapItemFlow()
        {
            EditFlowMapItemValuesFlowInstance = new EditFlowMapItemValuesFlow();
        }
        #endregion

        #region public methods
        public void BuildInstances(AppBuilder appBuilder) {
            _UpdateFlowStepFlowMapItem = new UpdateFlowStepFlowMapItem();
            // DoubleClicked is a static event of the chart step item, so it serves every flow
            // attached to it.
            _FlowChartStepItem = appBuilder.SingleInstances.FlowChartStepItemInstance;
            _FilterFlowMapItem = new FilterFlowMapItem();
            _AppFlowMapItemCache = new AppFlowMapItemCache();
            _AsynchronizeQueueSingleTask = new TaskAsynchronizer<AppFlowMapItem, AppFlowMapItem>(TaskLockOptions.QueueSingleTask);
            _ConvertAnythingToTrigger1 = new ConvertToTrigger<AppFlowMapItem>();
            // Built here so the sub-flow is ready before BuildFlows below attaches to it and wires
            // it.
            EditFlowMapItemValuesFlowInstance.BuildInstances(appBuilder);
        }

        public void BuildFlows() {
            EditFlowMapItemValuesFlowInstance.DefaultOutputPin += _AsynchronizeQueueSingleTask.DefaultInputPin;
            // QueueSingleTask runs one update at a time, so edits made quickly are applied in
            // turn.
            _AsynchronizeQueueSingleTask.DefaultOutputPin += _UpdateFlowStepFlowMapItem.In;
            _UpdateFlowStepFlowMapItem.Out += _AppFlowMapItemCache.ValueInputPin;
            // Only the signal that an update finished leaves this flow; the updated item stays in
            // the cache.
            _ConvertAnythingToTrigger1.DefaultOutputPin += () => this.TriggerOut();
            FlowChartStepItem.DoubleClicked += _FilterFlowMapItem.PassIsFlowStepItemThrough;
            _FilterFlowMapItem.Out += EditFlowMapItemValuesFlowInstance.DefaultInputPin;
            _AppFlowMapItemCache.ValueOutputPin += _ConvertAnythingToTrigger1.DefaultInputPin;
            // These subscriptions go to events reached through the type, so every instance of
            // these item types feeds the same filter. Calling BuildFlows twice would attach the
            // filter again, and one click would then start the edit twice.
            StepMapPathTreeViewItem.EditClicked += _FilterFlowMapItem.PassIsFlowStepItemThrough;
            FlowMapStepTreeViewItem.EditClicked += _FilterFlowMapItem.PassIsFlowStepItemThrough;
            // Both chart double clicks and both tree view edit clicks share one filter entry
            // point, so any item type the filter does not pass starts no edit.
            FlowChartTitleItem.DoubleClicked += _FilterFlowMapItem.PassIsFlowStepItemThrough;
            EditFlowMapItemValuesFlowInstance.BuildFlows();
        }

        public void Configure(object value) {
            EditFlowMapItemValuesFlowInstance.Configure(value);
        }

        public void Initialize(object value) {
            EditFlowMapItemValuesFlowInstance.Initialize(value);
        }

        public event System.Action TriggerOut;
        #endregion

        #region properties
        public EditFlowMapItemValuesFlow EditFlowMapItemValuesFlowInstance { get; private set; }
        public StepMapPathTreeViewItem StepMapPathTreeViewItemInstance { get; set; }
        public FlowMapStepTreeViewItem FlowMapStepTreeViewItemInstance { get; set; }
        public FlowChartTitleItem FlowChartTitleItemInstance { get; set; }
        private UpdateFlowStepFlowMapItem _UpdateFlowStepFlowMapItem = null;
        private FlowChartStepItem _FlowChartStepItem = null;
        private FilterFlowMapItem _FilterFlowMapItem = null;
        private AppFlowMapItemCache _AppFlowMapItemCache = null;
        public TaskAsynchronizer<AppFlowMapItem, AppFlowMapItem> _AsynchronizeQueueSingleTask = null;
        public ConvertToTrigger<AppFlowMapItem> _ConvertAnythingToTrigger1 = null;
        #endregion
    }
}
