/*
 * Re-applies selection to a cached flow-chart item on demand. TriggerIn asks SendCachedItem to
 * emit the item it holds. That item passes PresentRemoveButton, is converted to a collection of
 * IFlowChartItem, has its selected state set, and ends as TriggerOut. SendCachedItem learns of the
 * cache only when the shared ItemCache raises InstanceOut, so it sees the cache only if that event
 * fires after BuildFlows.
 */
#pragma warning disable // design

using System;
using System.Collections.Generic;

using DALVIZO.AppBuilder.Generator;

using DALVIZO.AppDesigner.Core.Interfaces;
using DALVIZO.AppDesigner.Core.Patterns;

using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.BaseClasses;

using DALVIZO.AppDesigner.WPF.Caches;
using DALVIZO.AppDesigner.WPF.Senders;
using DALVIZO.AppDesigner.WPF.Setters;
using DALVIZO.AppDesigner.WPF.Presenters;
using DALVIZO.AppDesigner.WPF.Interfaces;
using DALVIZO.AppDesigner.WPF.ConvertTypes;

namespace DALVIZO.AppDesigner
{
    public class ReSelectFlowChartItemFlow	
    {
	
    SendCachedItem _SendCachedItem = null;
    PresentRemoveButton _PresentRemoveButton = null;
    SetFlowChartItemIsSelected _SetFlowChartItemIsSelected = null;
    /// <summary>
    /// Shared single instance from the builder; it is the same one the pin-removal flows feed to
    /// their SetItemCache.
    /// </summary>
    ItemCache _ItemCache = null;
    ConvertToFlowChartItems _ConvertToFlowChartItems = null;
		
        public ConvertToTrigger<ICollection<IFlowChartItem>> _ConvertAnythingToTrigger1 = null;
        public ReSelectFlowChartItemFlow ()
        {
        }
        public void BuildInstances(AppBuilder appBuilder)
        {
            _SendCachedItem = new SendCachedItem ();
            _PresentRemoveButton = new PresentRemoveButton ();
            _SetFlowChartItemIsSelected = new SetFlowChartItemIsSelected ();
            _ItemCache = appBuilder.SingleInstances.ItemCacheInstance;
            _ConvertToFlowChartItems = new ConvertToFlowChartItems ();
            _ConvertAnythingToTrigger1 = new ConvertToTrigger<ICollection<IFlowChartItem>> ();
        }
        public void BuildFlows()
        {
            // Subscription order here does not matter, as long as every subscription is made
            // before TriggerIn or InstanceOut fires.
            _SendCachedItem.Out += _PresentRemoveButton.In;
            _PresentRemoveButton.Out += _ConvertToFlowChartItems.ItemIn;
            _SetFlowChartItemIsSelected.Out += _ConvertAnythingToTrigger1.DefaultInputPin;
            _ConvertAnythingToTrigger1.DefaultOutputPin += () => TriggerOut();
            _ItemCache.InstanceOut += _SendCachedItem.ItemCacheIn;
            _ConvertToFlowChartItems.Out += _SetFlowChartItemIsSelected.FlowChartItemsIn;
        	
        }
		
        public void Configure (Object value)
        {
        }
        public void Initialize (Object value)
        {
        }
		
        /// <summary>
        /// Entry point. It needs BuildInstances first, since it calls through _SendCachedItem,
        /// which is null until then.
        /// </summary>
        public void TriggerIn()
        {
            _SendCachedItem.TriggerIn();
        }
        public event Action TriggerOut;
    }
}
