/*
 * Turns a double-clicked pin in the step map or flow map into a navigation target. The pin is
 * written through SetItemCache, then converted to a pin item and then to a flow map item. A code
 * step item is replaced by its parent before it is cached, while a flow step or root flow item is
 * cached as it is. Caching the item raises TriggerOut. Exceptions from either pin converter go to
 * a presenter whose output ends in a terminator.
 */
using DALVIZO.AppDesigner.Core.Patterns;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.WPF.Caches;
using DALVIZO.AppDesigner.WPF.ConvertTypes;
using DALVIZO.AppDesigner.WPF.Filters;
using DALVIZO.AppDesigner.WPF.Presenters;
using DALVIZO.AppDesigner.WPF.Setters;
using DALVIZO.AppDesigner.WPF.TreeViewItems;
using DALVIZO.AppDesigner.WPF.TypeConverters;
using System;
using DALVIZO.AppDesigner.Contracts.Interfaces;

namespace DALVIZO.AppDesigner
{
    public class NavigateToPinItemFlow
    {
        ConvertToPinItem _ConvertToPinItem2 = null;
        ConvertToPinItem _ConvertToPinItem1 = null;
        FilterFlowMapItem _FilterFlowMapItem1 = null;
        FilterFlowMapItem _FilterFlowMapItem2 = null;
        SetItemCache _SetItemCache = null;
        PresentException _PresentException = null;
        ConvertToFlowMapItem _ConvertToFlowMapItem = null;
        ConvertToParentFlowMapItem _ConvertToParentFlowMapItem = null;
        AppFlowMapItemCache _AppFlowMapItemCache = null;
        FlowMapPinTreeViewItem _FlowMapPinTreeViewItem = null;
        ItemCache _ItemCache = null;
        public ConvertToTrigger<AppFlowMapItem> _ConvertAnythingToTrigger1 = null;
        public Terminator<Exception> _TerminateAnything = null;
        public StepMapPinTreeViewItem StepMapPinTreeViewItemInstance { get; set; }
        public NavigateToPinItemFlow()
        {
        }
        public void BuildInstances(AppBuilder appBuilder)
        {
            _ConvertToPinItem2 = new ConvertToPinItem();
            _ConvertToPinItem1 = new ConvertToPinItem();
            _FilterFlowMapItem1 = new FilterFlowMapItem();
            _FilterFlowMapItem2 = new FilterFlowMapItem();
            _SetItemCache = new SetItemCache();
            _PresentException = new PresentException();
            _ConvertToFlowMapItem = new ConvertToFlowMapItem();
            _ConvertToParentFlowMapItem = new ConvertToParentFlowMapItem();
            _AppFlowMapItemCache = new AppFlowMapItemCache();
            _FlowMapPinTreeViewItem = appBuilder.SingleInstances.FlowMapPinTreeViewItemInstance;
            // The item cache is a shared single instance; SetItemCache receives it through
            // ItemCacheIn rather than holding it directly.
            _ItemCache = appBuilder.SingleInstances.ItemCacheInstance;
            _ConvertAnythingToTrigger1 = new ConvertToTrigger<AppFlowMapItem>();
            _TerminateAnything = new Terminator<Exception>();
        }
        public void BuildFlows()
        {
            // Step map pins are converted first, while flow map pins go straight into
            // SetItemCache.
            _ConvertToPinItem1.PinItemOut += _SetItemCache.ItemIn;
            // SetItemCache's output is converted again, so both kinds of pin reach
            // ConvertToFlowMapItem as pin items.
            _SetItemCache.Out += _ConvertToPinItem2.Item;
            // The terminator gives the exception chain an end.
            _PresentException.Out += _TerminateAnything.DefaultInputPin;
            _ConvertToPinItem2.PinItemOut += _ConvertToFlowMapItem.PinItem;
            _ConvertToFlowMapItem.Out += _FilterFlowMapItem1.PassIsCodeStepItemThrough;
            // Code step items are replaced by their parent flow map item before caching.
            _FilterFlowMapItem1.Out += _ConvertToParentFlowMapItem.FlowMapItemInputPin;
            _ConvertToParentFlowMapItem.DefaultOutputPin += _AppFlowMapItemCache.ValueInputPin;
            _ConvertAnythingToTrigger1.DefaultOutputPin += () => TriggerOut();
            _AppFlowMapItemCache.ValueOutputPin += _ConvertAnythingToTrigger1.DefaultInputPin;
            // Both checks run on one filter instance, so its single Out sends flow step and root
            // flow items unchanged to the same cache that receives parents.
            _ConvertToFlowMapItem.Out += _FilterFlowMapItem2.PassIsFlowStepItemThrough;
            _ConvertToFlowMapItem.Out += _FilterFlowMapItem2.PassIsRootFlowItemThrough;
            _FilterFlowMapItem2.Out += _AppFlowMapItemCache.ValueInputPin;
            StepMapPinTreeViewItem.DoubleClicked += _ConvertToPinItem1.StepMapPinItem;
            _ConvertToPinItem1.ExceptionOut += _PresentException.In;
            _ConvertToPinItem2.ExceptionOut += _PresentException.In;
            FlowMapPinTreeViewItem.DoubleClicked += _SetItemCache.ItemIn;
            _ItemCache.InstanceOut += _SetItemCache.ItemCacheIn;
        }
        public void Configure(object value)
        {
        }
        public void Initialize(object value)
        {
        }
        public event Action TriggerOut;
    }
}
