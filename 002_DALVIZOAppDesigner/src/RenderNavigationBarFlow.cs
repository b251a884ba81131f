/*
 * Presents the navigation bar for the app flow map item held in _AppFlowMapItemCache. TriggerIn
 * asks the cache to send its value, the item passes through a Synchronizer to
 * PresentNavigationBar, and the presenter's output becomes a bare trigger that raises TriggerOut.
 * BuildInstances must run before BuildFlows and TriggerIn, since both use the fields it creates.
 */
using System;
using DALVIZO.AppBuilder;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Core.Patterns;
using DALVIZO.AppDesigner.WPF.Presenters;

namespace DALVIZO.AppDesigner
{
    // flow: RenderNavigationBarFlow
    public partial class RenderNavigationBarFlow 
    {
        /// <summary>
        /// This cache belongs to this flow and is not the same instance as the AppFlowMapItemCache
        /// objects created by the remove flows.
        /// </summary>
        AppFlowMapItemCache _AppFlowMapItemCache = null;
        PresentNavigationBar _PresentNavigationBar = null;
        public Synchronizer< AppFlowMapItem > _SynchronizeAnything = null;
        public ConvertToTrigger< AppFlowMapItem > _ConvertAnythingToTrigger1 = null;
        // flow: RenderNavigationBarFlow
        public RenderNavigationBarFlow()
        {
        }
        public void BuildInstances(AppBuilder appBuilder)
        {
            _AppFlowMapItemCache = new AppFlowMapItemCache();
            _PresentNavigationBar = new PresentNavigationBar();
            _SynchronizeAnything = new Synchronizer< AppFlowMapItem >();
            _ConvertAnythingToTrigger1 = new ConvertToTrigger< AppFlowMapItem >();
        }
        public void BuildFlows()
        {
            // flow: RenderNavigationBarFlow
            // connect pins
            _AppFlowMapItemCache.ValueOutputPin += _SynchronizeAnything.DefaultInputPin;
            _SynchronizeAnything.DefaultOutputPin += _PresentNavigationBar.In;
            _PresentNavigationBar.Out += _ConvertAnythingToTrigger1.DefaultInputPin;
            // The lambda reads TriggerOut at raise time, so handlers added after BuildFlows still
            // receive it.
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
            // TriggerIn carries no item, so what is presented is whatever the cache sends on
            // request.
            _AppFlowMapItemCache.SendValueInputPin();
        }
        // the output trigger-pin
        public event Action TriggerOut; void RaiseTriggerOut(){ TriggerOut(); } // FlowPin OUT!
    }
}
