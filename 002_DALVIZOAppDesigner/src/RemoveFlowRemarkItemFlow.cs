/*
 * Removes a flow remark item once the user confirms, starting either from the ribbon remove button
 * or from the static FlowChartFlowRemarkItem.RemoveClicked event. The button path takes the item
 * ItemCache holds, through SendCachedItem, and converts it to a flow remark item. The click path
 * already carries an AppFlowRemarkItem and goes straight to ConfirmItemRemove. Confirmed items go
 * to RemoveItem, whose result is reduced to a trigger that runs the nested
 * ClearSelectedSingleItemCache flow, and that flow's completion raises TriggerOut.
 */
using DALVIZO.AppDesigner.Core.Patterns;
using DALVIZO.AppDesigner.Contracts.Interfaces;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.WPF.ConvertTypes;
using DALVIZO.AppDesigner.WPF.Confirmers;
using DALVIZO.AppDesigner.WPF.EventHandler;
using DALVIZO.AppDesigner.WPF.FlowChartItems;
using DALVIZO.AppDesigner.WPF.Removers;
using DALVIZO.AppDesigner.WPF.Senders;

namespace DALVIZO.AppDesigner
{
    public class RemoveFlowRemarkItemFlow
    {
        public ClearSelectedSingleItemCache ClearSelectedSingleItemCacheInstance { get; private set; }

        private ConvertToFlowRemarkItem _ConvertToFlowRemarkItem = null;
        private ConfirmItemRemove _ConfirmItemRemove = null;
        private RemoveItem _RemoveItem = null;
        private SendUIControls _SendUIControls = null;
        private HandleButtonClickEvent _HandleButtonClickEvent = null;
        private SendCachedItem _SendCachedItem = null;
        private FlowChartFlowRemarkItem _FlowChartFlowRemarkItem = null;
        private WPF.Caches.ItemCache _ItemCache = null;
        public ConvertToTrigger<IItem> _ConvertAnythingToTrigger1 = null;

        public event System.Action TriggerOut;

        public RemoveFlowRemarkItemFlow()
        {
            // Created in the constructor, so the property is non-null before BuildInstances runs.
            ClearSelectedSingleItemCacheInstance = new ClearSelectedSingleItemCache();
        }

        public void BuildInstances(AppBuilder appBuilder)
        {
            _ConvertToFlowRemarkItem = new ConvertToFlowRemarkItem();
            _ConfirmItemRemove = new ConfirmItemRemove();
            _RemoveItem = new RemoveItem();
            _SendUIControls = appBuilder.SingleInstances.SendUIControlsInstance;
            _HandleButtonClickEvent = new HandleButtonClickEvent();
            _SendCachedItem = new SendCachedItem();
            _FlowChartFlowRemarkItem = appBuilder.SingleInstances.FlowChartFlowRemarkItemInstance;
            _ItemCache = appBuilder.SingleInstances.ItemCacheInstance;
            _ConvertAnythingToTrigger1 = new ConvertToTrigger<IItem>();
            ClearSelectedSingleItemCacheInstance.BuildInstances(appBuilder);
        }

        public void BuildFlows()
        {
            _ConvertToFlowRemarkItem.Out += (AppFlowRemarkItem value) => _ConfirmItemRemove.In(value);
            _ConfirmItemRemove.Out += (value) => _RemoveItem.In(value);
            _RemoveItem.Out += (value) => _ConvertAnythingToTrigger1.DefaultInputPin(value);
            // The selection is cleared only after RemoveItem has emitted, and TriggerOut waits for
            // the clear flow's own TriggerOut.
            _ConvertAnythingToTrigger1.DefaultOutputPin += () => ClearSelectedSingleItemCacheInstance.TriggerIn();
            ClearSelectedSingleItemCacheInstance.TriggerOut += () => TriggerOut();
            // RemoveRootFlowMapItemFlow also subscribes to RemoveButtonControl on
            // SendUIControlsInstance, so when both flows share that instance, one click starts the
            // cached-item path in each.
            _SendUIControls.RemoveButtonControl += (System.Windows.Controls.Ribbon.RibbonButton value) => _HandleButtonClickEvent.In(value);
            _HandleButtonClickEvent.Out += () => _SendCachedItem.TriggerIn();
            _SendCachedItem.Out += (value) => _ConvertToFlowRemarkItem.Item(value);
            // The click path skips SendCachedItem and ConvertToFlowRemarkItem, so the item removed
            // is the one the flow chart item supplies, not the one held in ItemCache.
            FlowChartFlowRemarkItem.RemoveClicked += (AppFlowRemarkItem value) => _ConfirmItemRemove.In(value);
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
