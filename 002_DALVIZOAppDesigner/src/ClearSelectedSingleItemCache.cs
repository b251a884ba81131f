/*
 * Hands the item that _ConvertToItem sends to _SetItemCache, which gets its cache object from
 * _ItemCache.InstanceOut, and then turns _SetItemCache's output into a bare trigger that raises
 * TriggerOut. BuildInstances must run before BuildFlows, because BuildFlows subscribes on the
 * fields that BuildInstances creates and would throw on null ones.
 */
using System;
using DALVIZO.AppBuilder;
using DALVIZO.AppDesigner.WPF;
using DALVIZO.AppDesigner.WPF.FlowChartItems;
using DALVIZO.AppDesigner.WPF.TreeViewItems;
using DALVIZO.AppDesigner.Contracts.Interfaces;
using DALVIZO.AppDesigner.Core.Patterns;
using DALVIZO.AppDesigner.WPF.Senders;
using DALVIZO.AppDesigner.WPF.Setters;
using DALVIZO.AppDesigner.WPF.TypeConverters;
using DALVIZO.AppDesigner.WPF.ConvertTypes;
using DALVIZO.AppDesigner.WPF.Caches;


namespace DALVIZO.AppDesigner
{
    public partial class ClearSelectedSingleItemCache 
    {
        ConvertToItem _ConvertToItem = null;
        SetItemCache _SetItemCache = null;
        /// <summary>
        /// This is the same ItemCacheInstance that RemoveCodeStepFlowMapItemFlow reads from
        /// appBuilder.SingleInstances, so both flows subscribe to one cache's InstanceOut.
        /// </summary>
        ItemCache _ItemCache = null;
        public ConvertToTrigger< IItem > _ConvertAnythingToTrigger1 = null;
        public ClearSelectedSingleItemCache()
        {
        }

        public void BuildInstances(AppBuilder appBuilder)
        {
            _ConvertToItem = new ConvertToItem();
            _SetItemCache = new SetItemCache();
            // get instance defined in appBuilder
            _ItemCache = appBuilder.SingleInstances.ItemCacheInstance;
            _ConvertAnythingToTrigger1 = new ConvertToTrigger< IItem >();
        }

        public void BuildFlows()
        {
            // flow: ClearSelectedSingleItemCache
            _ConvertToItem.Out += _SetItemCache.ItemIn;
            _SetItemCache.Out += _ConvertAnythingToTrigger1.DefaultInputPin;
            // The lambda reads TriggerOut when the chain fires, not when this line runs, so
            // handlers that a parent flow adds after BuildFlows are still reached.
            _ConvertAnythingToTrigger1.DefaultOutputPin += ()=>TriggerOut();
            // _SetItemCache receives the cache only when _ItemCache raises InstanceOut; nothing
            // here makes that happen before an item arrives on ItemIn.
            _ItemCache.InstanceOut += _SetItemCache.ItemCacheIn;
        }
        public void Configure(object value)
        {
        }
        public void Initialize(object value)
        {
        }
        // the input trigger-pin
        public void TriggerIn()
        {
            // TriggerIn carries no data, so the item comes from _ConvertToItem itself.
            _ConvertToItem.Trigger();
        }
        // the output trigger-pin
        public event Action TriggerOut; void RaiseTriggerOut(){ TriggerOut(); } // FlowPin OUT!
    }
}
