/*
 * Records where to navigate for a chosen flow map item, and FlowMapItem hands the item to three
 * filters. A code step item is written through the first SetItemCache, converted back to a flow
 * map item, replaced by its parent and stored in the first cache. A flow step or root flow item is
 * stored in the second cache and then written through the second SetItemCache. Each path ends by
 * raising TriggerOut through its own trigger converter.
 */
using DALVIZO.AppDesigner.Core.Patterns;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.WPF.Caches;
using DALVIZO.AppDesigner.WPF.ConvertTypes;
using DALVIZO.AppDesigner.WPF.Filters;
using DALVIZO.AppDesigner.WPF.Setters;
using DALVIZO.AppDesigner.WPF.TypeConverters;
using System;
using DALVIZO.AppDesigner.Contracts.Interfaces;

namespace DALVIZO.AppDesigner
{
    public class SetNavigationTargetByFlowMapItemFlow
    {
        AppFlowMapItemCache _AppFlowMapItemCache1 = null;
        AppFlowMapItemCache _AppFlowMapItemCache2 = null;
        ConvertToFlowMapItem _ConvertToFlowMapItem2 = null;
        FilterFlowMapItem _FilterFlowMapItem2 = null;
        FilterFlowMapItem _FilterFlowMapItem1 = null;
        FilterFlowMapItem _FilterFlowMapItem3 = null;
        SetItemCache _SetItemCache1 = null;
        SetItemCache _SetItemCache2 = null;
        ConvertToParentFlowMapItem _ConvertToParentFlowMapItem = null;
        /// <summary>
        /// This is the shared item cache; its InstanceOut tells both SetItemCache parts which cache
        /// to write to.
        /// </summary>
        ItemCache _ItemCache = null;
        public ConvertToTrigger<AppFlowMapItem> _ConvertAnythingToTrigger1 = null;
        public ConvertToTrigger<IItem> _ConvertAnythingToTrigger2 = null;
        public SetNavigationTargetByFlowMapItemFlow()
        {
        }
        public void BuildInstances(AppBuilder appBuilder)
        {
            _AppFlowMapItemCache1 = new AppFlowMapItemCache();
            _AppFlowMapItemCache2 = new AppFlowMapItemCache();
            _ConvertToFlowMapItem2 = new ConvertToFlowMapItem();
            _FilterFlowMapItem2 = new FilterFlowMapItem();
            _FilterFlowMapItem1 = new FilterFlowMapItem();
            _FilterFlowMapItem3 = new FilterFlowMapItem();
            _SetItemCache1 = new SetItemCache();
            _SetItemCache2 = new SetItemCache();
            _ConvertToParentFlowMapItem = new ConvertToParentFlowMapItem();
            _ItemCache = appBuilder.SingleInstances.ItemCacheInstance;
            _ConvertAnythingToTrigger1 = new ConvertToTrigger<AppFlowMapItem>();
            _ConvertAnythingToTrigger2 = new ConvertToTrigger<IItem>();
        }
        public void BuildFlows()
        {
            _FilterFlowMapItem1.Out += _SetItemCache1.ItemIn;
            _SetItemCache1.Out += _ConvertToFlowMapItem2.Item;
            _ConvertToFlowMapItem2.Out += _ConvertToParentFlowMapItem.FlowMapItemInputPin;
            _ConvertToParentFlowMapItem.DefaultOutputPin += _AppFlowMapItemCache1.ValueInputPin;
            // Filters 2 and 3 both feed the second cache, so flow step and root flow items take
            // the same path.
            _FilterFlowMapItem2.Out += _AppFlowMapItemCache2.ValueInputPin;
            _AppFlowMapItemCache2.ValueOutputPin += _SetItemCache2.ItemIn;
            _AppFlowMapItemCache1.ValueOutputPin += _ConvertAnythingToTrigger1.DefaultInputPin;
            _ConvertAnythingToTrigger1.DefaultOutputPin += () => TriggerOut();
            _SetItemCache2.Out += _ConvertAnythingToTrigger2.DefaultInputPin;
            // Both paths raise the one TriggerOut, so a subscriber cannot tell which path ran.
            _ConvertAnythingToTrigger2.DefaultOutputPin += () => TriggerOut();
            _FilterFlowMapItem3.Out += _AppFlowMapItemCache2.ValueInputPin;
            _ItemCache.InstanceOut += _SetItemCache1.ItemCacheIn;
            _ItemCache.InstanceOut += _SetItemCache2.ItemCacheIn;
        }
        public void Configure(object value)
        {
        }
        public void Initialize(object value)
        {
        }
        /// <summary>
        /// The filters are called in turn and each decides on its own. An item that none lets
        /// through raises nothing, and each filter that passes it starts its own path.
        /// </summary>
        public void FlowMapItem(AppFlowMapItem item)
        {
            _FilterFlowMapItem1.PassIsCodeStepItemThrough(item);
            _FilterFlowMapItem2.PassIsFlowStepItemThrough(item);
            _FilterFlowMapItem3.PassIsRootFlowItemThrough(item);
        }
        public event Action TriggerOut;
    }
}
