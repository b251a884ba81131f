/*
 * Lets the user edit the root flow map item, starting from a double-click on a flow chart title or
 * an edit click on one of two kinds of tree view item. Each source passes its item through
 * FilterFlowMapItem.PassIsRootFlowItemThrough, and only what the filter emits goes into
 * EditFlowMapItemValuesFlow. The editor's two-item output is queued through a TaskAsynchronizer
 * into UpdateRootFlowMapItem, and the update is turned into a plain trigger that raises
 * TriggerOut.
 */
using DALVIZO.AppDesigner.Core.Patterns;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.WPF.FlowChartItems;
using DALVIZO.AppDesigner.WPF.Filters;
using DALVIZO.AppDesigner.WPF.TreeViewItems;
using DALVIZO.AppDesigner.WPF.Updaters;

namespace DALVIZO.AppDesigner
{
    public class EditRootFlowMapItemFlow
    {
        public EditFlowMapItemValuesFlow EditFlowMapItemValuesFlowInstance { get; private set; }
        public FlowChartTitleItem FlowChartTitleItemInstance { get; set; }
        public StepMapPathTreeViewItem StepMapPathTreeViewItemInstance { get; set; }
        public FlowMapStepTreeViewItem FlowMapStepTreeViewItemInstance { get; set; }

        private UpdateRootFlowMapItem _UpdateRootFlowMapItem = null;

        private FilterFlowMapItem _FilterFlowMapItem = null;
        public TaskAsynchronizer<AppFlowMapItem, AppFlowMapItem> _AsynchronizeQueueSingleTask = null;
        public ConvertToTrigger<AppFlowMapItem> _ConvertAnythingToTrigger1 = null;
        public event System.Action TriggerOut;

        public EditRootFlowMapItemFlow()
        {
            EditFlowMapItemValuesFlowInstance = new EditFlowMapItemValuesFlow();
        }

        public void BuildInstances(AppBuilder appBuilder)
        {
            _UpdateRootFlowMapItem = new UpdateRootFlowMapItem();
            _FilterFlowMapItem = new FilterFlowMapItem();
            // The asynchronizer is created here rather than taken from appBuilder, so each
            // EditRootFlowMapItemFlow has its own queue for updates.
            _AsynchronizeQueueSingleTask = new TaskAsynchronizer<AppFlowMapItem, AppFlowMapItem>(TaskLockOptions.QueueSingleTask);
            _ConvertAnythingToTrigger1 = new ConvertToTrigger<AppFlowMapItem>();
            EditFlowMapItemValuesFlowInstance.BuildInstances(appBuilder);
        }

        public void BuildFlows()
        {
            // The three UI sources are static events on their item types, so every instance of
            // those items feeds this flow, and calling BuildFlows twice would attach each handler
            // twice.
            FlowChartTitleItem.DoubleClicked += (AppFlowMapItem value) => _FilterFlowMapItem.PassIsRootFlowItemThrough(value); ;
            EditFlowMapItemValuesFlowInstance.DefaultOutputPin += (AppFlowMapItem value, AppFlowMapItem b) => _AsynchronizeQueueSingleTask.DefaultInputPin(value, b);
            _UpdateRootFlowMapItem.Out += (value) => _ConvertAnythingToTrigger1.DefaultInputPin(value);
            _AsynchronizeQueueSingleTask.DefaultOutputPin += (AppFlowMapItem value, AppFlowMapItem a) => _UpdateRootFlowMapItem.In(value, a);
            _ConvertAnythingToTrigger1.DefaultOutputPin += () => TriggerOut(); 
            _FilterFlowMapItem.Out += (value) => EditFlowMapItemValuesFlowInstance.DefaultInputPin(value);
            StepMapPathTreeViewItem.EditClicked += (AppFlowMapItem value) => _FilterFlowMapItem.PassIsRootFlowItemThrough(value);
            FlowMapStepTreeViewItem.EditClicked += (AppFlowMapItem value) => _FilterFlowMapItem.PassIsRootFlowItemThrough(value);
            // The nested flow builds its own wiring last, after this class has subscribed to its
            // DefaultOutputPin.
            EditFlowMapItemValuesFlowInstance.BuildFlows();
        }

        public void Configure(object value)
        {
            EditFlowMapItemValuesFlowInstance.Configure(value);
        }

        public void Initialize(object value)
        {
            EditFlowMapItemValuesFlowInstance.Initialize(value);
        }
    }
}
