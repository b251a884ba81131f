/*
 * Lets the user edit the root step map item from an edit click on a step map step tree view item.
 * The clicked item passes FilterStepMapItem.PassIsRootFlowItemThrough and goes into
 * EditStepMapItemValuesFlow. The editor's two-item output is then queued through a
 * TaskAsynchronizer into UpdateRootStepMapItem. The update becomes a plain trigger that raises
 * TriggerOut, so BuildInstances, BuildFlows and a TriggerOut subscriber must all be in place
 * before the first click.
 */
using DALVIZO.AppDesigner.Core.Patterns;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.WPF.Filters;
using DALVIZO.AppDesigner.WPF.TreeViewItems;
using DALVIZO.AppDesigner.WPF.Updaters;

namespace DALVIZO.AppDesigner
{
    public class EditRootStepMapItemFlow
    {
        public EditStepMapItemValuesFlow EditStepMapItemValuesFlowInstance { get; private set; }
        public StepMapStepTreeViewItem StepMapStepTreeViewItemInstance { get; set; }

        private FilterStepMapItem _FilterStepMapItem = null;
        private UpdateRootStepMapItem _UpdateRootStepMapItem = null;
        /// <summary>
        /// Each flow creates its own asynchronizer, so updates queued here are independent of those
        /// in the other flows.
        /// </summary>
        public TaskAsynchronizer<AppStepMapItem, AppStepMapItem> _AsynchronizeQueueSingleTask = null;
        public ConvertToTrigger<AppStepMapItem> _ConvertAnythingToTrigger1 = null;
        public event System.Action TriggerOut;

        public EditRootStepMapItemFlow()
        {
            EditStepMapItemValuesFlowInstance = new EditStepMapItemValuesFlow();
        }

        public void BuildInstances(AppBuilder appBuilder)
        {
            _FilterStepMapItem = new FilterStepMapItem();
            _UpdateRootStepMapItem = new UpdateRootStepMapItem();
            _AsynchronizeQueueSingleTask = new TaskAsynchronizer<AppStepMapItem, AppStepMapItem>(TaskLockOptions.QueueSingleTask);
            _ConvertAnythingToTrigger1 = new ConvertToTrigger<AppStepMapItem>();
            EditStepMapItemValuesFlowInstance.BuildInstances(appBuilder);
        }

        public void BuildFlows()
        {
            _FilterStepMapItem.Out += (value) => EditStepMapItemValuesFlowInstance.DefaultInputPin(value);
            EditStepMapItemValuesFlowInstance.DefaultOutputPin += (AppStepMapItem value, AppStepMapItem b) => _AsynchronizeQueueSingleTask.DefaultInputPin(value, b);
            _AsynchronizeQueueSingleTask.DefaultOutputPin += (AppStepMapItem value, AppStepMapItem a) => _UpdateRootStepMapItem.In(value, a);
            _UpdateRootStepMapItem.Out += (value) => _ConvertAnythingToTrigger1.DefaultInputPin(value);
            _ConvertAnythingToTrigger1.DefaultOutputPin += () => TriggerOut();
            // Subscribing to a static event ties this flow to every StepMapStepTreeViewItem, and a
            // second BuildFlows call would handle each click twice.
            StepMapStepTreeViewItem.EditClicked += (AppStepMapItem value) => _FilterStepMapItem.PassIsRootFlowItemThrough(value);
            EditStepMapItemValuesFlowInstance.BuildFlows();
        }

        public void Configure(object value)
        {
            EditStepMapItemValuesFlowInstance.Configure(value);
        }

        public void Initialize(object value)
        {
            EditStepMapItemValuesFlowInstance.Initialize(value);
        }
    }
}
