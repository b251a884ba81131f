/*
 * Renders the list of app flow map items held in _AppFlowMapItemsCache. TriggerIn asks the cache
 * to send its value, the list passes through a Synchronizer to RenderFlowMapItems, and the
 * renderer's output is turned into a bare trigger that raises TriggerOut. BuildInstances must run
 * before BuildFlows and TriggerIn, because both dereference the fields it creates.
 */
using System;
using System.Collections.Generic;
using DALVIZO.AppBuilder;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Core.Patterns;
using DALVIZO.AppDesigner.WPF.TreeViewItems;
using DALVIZO.AppDesigner.WPF.Renderers;

namespace DALVIZO.AppDesigner
{
    // flow: RenderFlowMapItemsFlow
    public partial class RenderFlowMapItemsFlow 
    {
        /// <summary>
        /// This cache is created by this flow rather than taken from appBuilder.SingleInstances.
        /// </summary>
        AppFlowMapItemsCache _AppFlowMapItemsCache = null;
        RenderFlowMapItems _RenderFlowMapItems = null;
        public Synchronizer< List<AppFlowMapItem> > _SynchronizeAnything = null;
        public ConvertToTrigger< List<AppFlowMapItem> > _ConvertAnythingToTrigger1 = null;
        // flow: RenderFlowMapItemsFlow
        public RenderFlowMapItemsFlow()
        {
        }
        public void BuildInstances(AppBuilder appBuilder)
        {
            _AppFlowMapItemsCache = new AppFlowMapItemsCache();
            _RenderFlowMapItems = new RenderFlowMapItems();
            _SynchronizeAnything = new Synchronizer< List<AppFlowMapItem> >();
            _ConvertAnythingToTrigger1 = new ConvertToTrigger< List<AppFlowMapItem> >();
        }
        public void BuildFlows()
        {
            // flow: RenderFlowMapItemsFlow
            // connect pins
            _AppFlowMapItemsCache.ValueOutputPin += _SynchronizeAnything.DefaultInputPin;
            _SynchronizeAnything.DefaultOutputPin += _RenderFlowMapItems.In;
            _RenderFlowMapItems.Out += _ConvertAnythingToTrigger1.DefaultInputPin;
            // TriggerOut's handlers are looked up when the trigger fires, not when this line runs.
            _ConvertAnythingToTrigger1.DefaultOutputPin += ()=>TriggerOut();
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
            // TriggerIn carries no data, so the list rendered is whatever the cache sends when
            // asked.
            _AppFlowMapItemsCache.SendValueInputPin();
        }
        // the output trigger-pin
        public event Action TriggerOut; void RaiseTriggerOut(){ TriggerOut(); } // FlowPin OUT!
    }
}
