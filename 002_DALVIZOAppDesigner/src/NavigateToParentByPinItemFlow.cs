/*
 * Turns a navigate-to-parent click on a flow pin item into the parameterless TriggerOut event.
 * SetItemCache takes the click together with the instance published by ItemCache. Its output then
 * runs through ConvertToPinItem, ConvertToFlowMapItem and ConvertToParentFlowMapItem into
 * AppFlowMapItemCache, and ConvertToTrigger drops the value. Exceptions from ConvertToPinItem
 * branch off through PresentException and end at a Terminator. BuildInstances must run before
 * BuildFlows, because every field is null until it is assigned there.
 */
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Core.Patterns;
using DALVIZO.AppDesigner.WPF.Caches;
using DALVIZO.AppDesigner.WPF.ConvertTypes;
using DALVIZO.AppDesigner.WPF.FlowChartItems;
using DALVIZO.AppDesigner.WPF.Presenters;
using DALVIZO.AppDesigner.WPF.Setters;
using DALVIZO.AppDesigner.WPF.TypeConverters;
using System;

namespace DALVIZO.AppDesigner
{
    public class NavigateToParentByPinItemFlow
    {
        private FlowChartFlowPinItem _FlowChartFlowPinItem = null;
        private SetItemCache _SetItemCache = null;
        private ConvertToPinItem _ConvertToPinItem = null;
        private PresentException _PresentException = null;
        private ConvertToFlowMapItem _ConvertToFlowMapItem = null;
        private ConvertToParentFlowMapItem _ConvertToParentFlowMapItem = null;
        private AppFlowMapItemCache _AppFlowMapItemCache = null;
        private ItemCache _ItemCache = null;

        public event Action TriggerOut;
        public ConvertToTrigger<AppFlowMapItem> _ConvertAnythingToTrigger1 = null;
        public Terminator<Exception> _TerminateAnything = null;

        public NavigateToParentByPinItemFlow()
        {
            // creation section
        }

        public void BuildInstances(AppBuilder appBuilder)
        {
            // Taken from appBuilder.SingleInstances, as _ItemCache is, while every other component
            // here is created by this flow.
            _FlowChartFlowPinItem = appBuilder.SingleInstances.FlowChartFlowPinItemInstance;
            _SetItemCache = new SetItemCache();
            _ConvertToPinItem = new ConvertToPinItem();
            _PresentException = new PresentException();
            _ConvertToFlowMapItem = new ConvertToFlowMapItem();
            _ConvertToParentFlowMapItem = new ConvertToParentFlowMapItem();
            _AppFlowMapItemCache = new AppFlowMapItemCache();
            _ItemCache = appBuilder.SingleInstances.ItemCacheInstance;
            _ConvertAnythingToTrigger1 = new ConvertToTrigger<AppFlowMapItem>();
            _TerminateAnything = new Terminator<Exception>();
        }

        /// <summary>
        /// NavigateToParentClicked is reached through the type name, so it is a static event with
        /// one handler list per type. Calling BuildFlows again would attach every handler a second
        /// time.
        /// </summary>
        public void BuildFlows()
        {
            // wiring section
            FlowChartFlowPinItem.NavigateToParentClicked += _SetItemCache.ItemIn;
            _SetItemCache.Out += _ConvertToPinItem.Item;
            _ConvertToPinItem.ExceptionOut += _PresentException.In;
            _PresentException.Out += _TerminateAnything.DefaultInputPin;
            _ConvertToPinItem.PinItemOut += _ConvertToFlowMapItem.PinItem;
            _ConvertToFlowMapItem.Out += _ConvertToParentFlowMapItem.FlowMapItemInputPin;
            _ConvertToParentFlowMapItem.DefaultOutputPin += _AppFlowMapItemCache.ValueInputPin;
            _AppFlowMapItemCache.ValueOutputPin += _ConvertAnythingToTrigger1.DefaultInputPin;
            // The lambda reads TriggerOut when it fires, not when it is wired, so handlers added
            // after BuildFlows still run. A handler must be attached before the chain fires,
            // because invoking the event with none throws NullReferenceException.
            _ConvertAnythingToTrigger1.DefaultOutputPin += ()=>TriggerOut();
            _ItemCache.InstanceOut += _SetItemCache.ItemCacheIn;
        }

        /// <summary>
        /// Does nothing with the value, null included; Initialize below is the same.
        /// </summary>
        public void Configure(object value)
        {
        }

        public void Initialize(object value)
        {
        }
    }
}
