/*
 * Removes a flow map or step map item that passes its filter, once the user confirms, then looks
 * up a default flow map item and clears the selected item cache. Items arrive from the ribbon
 * remove button, as the cached item converted to a flow map item, or from static RemoveClicked
 * events on three tree view item types. After confirmation the item is queued through a
 * TaskAsynchronizer into RemoveItem, whose output triggers FindDefaultFlowMapItem. The result
 * passes through AppFlowMapItemCache and a second trigger into ClearSelectedSingleItemCache, whose
 * completion raises TriggerOut.
 */
using System.Windows.Controls.Ribbon;
using DALVIZO.AppDesigner.Core.Patterns;
using DALVIZO.AppDesigner.Contracts.Interfaces;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.WPF.Confirmers;
using DALVIZO.AppDesigner.WPF.EventHandler;
using DALVIZO.AppDesigner.WPF.Finders;
using DALVIZO.AppDesigner.WPF.FlowChartItems;
using DALVIZO.AppDesigner.WPF.Filters;
using DALVIZO.AppDesigner.WPF.Removers;
using DALVIZO.AppDesigner.WPF.Senders;
using DALVIZO.AppDesigner.WPF.TreeViewItems;
using DALVIZO.AppDesigner.WPF.TypeConverters;

namespace DALVIZO.AppDesigner
{
    public class RemoveRootFlowMapItemFlow
    {
        public ClearSelectedSingleItemCache ClearSelectedSingleItemCacheInstance { get; private set; }
        public FlowMapStepTreeViewItem FlowMapStepTreeViewItemInstance { get; set; }
        public StepMapPathTreeViewItem StepMapPathTreeViewItemInstance { get; set; }
        public StepMapStepTreeViewItem StepMapStepTreeViewItemInstance { get; set; }

        private ConfirmItemRemove _ConfirmItemRemove = null;
        private RemoveItem _RemoveItem = null;
        private FindDefaultFlowMapItem _FindDefaultFlowMapItem = null;
        /// <summary>
        /// AppFlowMapItemCache is created for each flow, unlike ItemCache, which is shared through
        /// appBuilder.SingleInstances.
        /// </summary>
        private AppFlowMapItemCache _AppFlowMapItemCache = null;
        private SendUIControls _SendUIControls = null;
        private HandleButtonClickEvent _HandleButtonClickEvent = null;
        private SendCachedItem _SendCachedItem = null;
        private ConvertToFlowMapItem _ConvertToFlowMapItem = null;
        private FilterFlowMapItem _FilterFlowMapItem = null;
        private FilterStepMapItem _FilterStepMapItem = null;
        private WPF.Caches.ItemCache _ItemCache = null;
        /// <summary>
        /// Unlike the remark remove flow, this flow queues confirmed items through the
        /// asynchronizer before RemoveItem runs.
        /// </summary>
        public TaskAsynchronizer<IItem> _AsynchronizeQueueSingleTask = null;
        public ConvertToTrigger<IItem> _ConvertAnythingToTrigger1 = null;
        public ConvertToTrigger<AppFlowMapItem> _ConvertAnythingToTrigger2 = null;
        public event System.Action TriggerOut;

        public RemoveRootFlowMapItemFlow()
        {
            ClearSelectedSingleItemCacheInstance = new ClearSelectedSingleItemCache();
        }

        public void BuildInstances(AppBuilder appBuilder)
        {
            _ConfirmItemRemove = new ConfirmItemRemove();
            _RemoveItem = new RemoveItem();
            _FindDefaultFlowMapItem = new FindDefaultFlowMapItem();
            _AppFlowMapItemCache = new AppFlowMapItemCache();
            _SendUIControls = appBuilder.SingleInstances.SendUIControlsInstance;
            _HandleButtonClickEvent = new HandleButtonClickEvent();
            _SendCachedItem = new SendCachedItem();
            _ConvertToFlowMapItem = new ConvertToFlowMapItem();
            _FilterFlowMapItem = new FilterFlowMapItem();
            _FilterStepMapItem = new FilterStepMapItem();
            _ItemCache = appBuilder.SingleInstances.ItemCacheInstance;
            _AsynchronizeQueueSingleTask = new TaskAsynchronizer<IItem>(TaskLockOptions.QueueSingleTask);
            _ConvertAnythingToTrigger1 = new ConvertToTrigger<IItem>();
            _ConvertAnythingToTrigger2 = new ConvertToTrigger<AppFlowMapItem>();
            ClearSelectedSingleItemCacheInstance.BuildInstances(appBuilder);
        }

        public void BuildFlows()
        {
            // Handlers here are attached out of chain order. Subscribing fires nothing, so the
            // order does no harm, but every link must be attached before the first removal starts.
            _ConfirmItemRemove.Out += (IItem value) => _AsynchronizeQueueSingleTask.DefaultInputPin(value);
            _RemoveItem.Out += (value) => _ConvertAnythingToTrigger1.DefaultInputPin(value);
            _FindDefaultFlowMapItem.DefaultOutputPin += (AppFlowMapItem value) => _AppFlowMapItemCache.ValueInputPin(value);
            _AsynchronizeQueueSingleTask.DefaultOutputPin += (IItem value) => _RemoveItem.In(value);
            // A removal carries no data forward: the trigger calls FindDefaultFlowMapItem with no
            // input, so the default is looked up again after each removal.
            _ConvertAnythingToTrigger1.DefaultOutputPin += () => _FindDefaultFlowMapItem.DefaultInputPin();
            // The default flow map item passes through the cache and is then reduced to a trigger,
            // so ClearSelectedSingleItemCache receives only the signal, not the item.
            _AppFlowMapItemCache.ValueOutputPin += (value) => _ConvertAnythingToTrigger2.DefaultInputPin(value);
            _ConvertAnythingToTrigger2.DefaultOutputPin += () => ClearSelectedSingleItemCacheInstance.TriggerIn();
            ClearSelectedSingleItemCacheInstance.TriggerOut += () => TriggerOut();
            // This flow shares RemoveButtonControl with RemoveFlowRemarkItemFlow, and here the
            // cached item is converted to a flow map item and filtered before confirmation.
            _SendUIControls.RemoveButtonControl += (RibbonButton value) => _HandleButtonClickEvent.In(value);
            _HandleButtonClickEvent.Out += () => _SendCachedItem.TriggerIn();
            _SendCachedItem.Out += (value) => _ConvertToFlowMapItem.Item(value);
            _ConvertToFlowMapItem.Out += (value) => _FilterFlowMapItem.PassIsRootFlowItemThrough(value);
            _FilterFlowMapItem.Out += (value) => _ConfirmItemRemove.In(value);
            // These are static events on the tree view item types, so all instances feed this
            // flow, and a second BuildFlows call would handle each click twice.
            FlowMapStepTreeViewItem.RemoveClicked += (AppFlowMapItem value) => _FilterFlowMapItem.PassIsRootFlowItemThrough(value);
            StepMapPathTreeViewItem.RemoveClicked += (AppFlowMapItem value) => _FilterFlowMapItem.PassIsRootFlowItemThrough(value);
            // Step map items come only from StepMapStepTreeViewItem and take their own filter, but
            // they reach the same ConfirmItemRemove as flow map items.
            StepMapStepTreeViewItem.RemoveClicked += (AppStepMapItem value) => _FilterStepMapItem.PassIsRootFlowItemThrough(value);
            _FilterStepMapItem.Out += (value) => _ConfirmItemRemove.In(value);
            _ItemCache.InstanceOut += (value) => _SendCachedItem.ItemCacheIn(value);
            ClearSelectedSingleItemCacheInstance.BuildFlows();
        }

        public void Configure(object value)
        {
            ClearSelectedSingleItemCacheInstance.Configure(value);
        }

        public void Initialize(object value)
        {
            ClearSelectedSingleItemCacheInstance.Initialize(value);
        }
    }
}
