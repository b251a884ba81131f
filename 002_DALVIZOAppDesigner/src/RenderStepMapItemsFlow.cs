/*
 * Renders the list of app step map items held in _AppStepMapItemsCache. TriggerIn asks the cache
 * to send its value, the list passes through a Synchronizer to RenderStepMapItems, and the
 * renderer's output becomes a bare trigger that raises TriggerOut. Configure also reaches the
 * renderer, so the order is BuildInstances first, then Configure, BuildFlows and TriggerIn.
 */
using System;
using System.Collections.Generic;
using DALVIZO.AppBuilder;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Core.Patterns;
using DALVIZO.AppDesigner.WPF.Renderers;

namespace DALVIZO.AppDesigner
{
    // flow: RenderStepMapItemsFlow
    public partial class RenderStepMapItemsFlow 
    {
        /// <summary>
        /// This cache is created by this flow rather than taken from appBuilder.SingleInstances.
        /// </summary>
        AppStepMapItemsCache _AppStepMapItemsCache = null;
        RenderStepMapItems _RenderStepMapItems = null;
        public Synchronizer< IList<AppStepMapItem> > _SynchronizeAnything = null;
        public ConvertToTrigger< IList<AppStepMapItem> > _ConvertAnythingToTrigger1 = null;
        // flow: RenderStepMapItemsFlow
        public RenderStepMapItemsFlow()
        {
        }
        public void BuildInstances(AppBuilder appBuilder)
        {
            _AppStepMapItemsCache = new AppStepMapItemsCache();
            _RenderStepMapItems = new RenderStepMapItems();
            _SynchronizeAnything = new Synchronizer< IList<AppStepMapItem> >();
            _ConvertAnythingToTrigger1 = new ConvertToTrigger< IList<AppStepMapItem> >();
        }
        public void BuildFlows()
        {
            // flow: RenderStepMapItemsFlow
            // connect pins
            _AppStepMapItemsCache.ValueOutputPin += _SynchronizeAnything.DefaultInputPin;
            _SynchronizeAnything.DefaultOutputPin += _RenderStepMapItems.In;
            // The trigger's output is wired before the renderer's input; the order has no effect,
            // since nothing fires during BuildFlows.
            _ConvertAnythingToTrigger1.DefaultOutputPin += ()=>TriggerOut();
            _RenderStepMapItems.Out += _ConvertAnythingToTrigger1.DefaultInputPin;
        }
        public void Configure(object value)
        {
            // This dereferences _RenderStepMapItems, so calling Configure before BuildInstances
            // throws on the null field.
            _RenderStepMapItems.Configure(value);
        }
        public void Initialize(object value)
        {
        }
        // the input trigger-pin
        public void TriggerIn()
        {
            // TriggerIn carries no data, so the list rendered is whatever the cache sends when
            // asked.
            _AppStepMapItemsCache.SendValueInputPin();
        }
        // the output trigger-pin
        public event Action TriggerOut; void RaiseTriggerOut(){ TriggerOut(); } // FlowPin OUT!
    }
}
