/*
 * Routes a remove request from either the remove button or a type-level RemoveClicked event
 * through a filter, a confirmation and a queued asynchronizer into RemoveItem. RemoveItem's output
 * is then converted to its parent flow map item, stored in _AppFlowMapItemCache and passed on as a
 * trigger to the child ClearSelectedSingleItemCache, whose completion raises this flow's
 * TriggerOut. The button path has no item of its own: the click triggers _SendCachedItem, which
 * sends the item it got from the shared item cache. The child gets every BuildInstances,
 * BuildFlows, Configure and Initialize call, so the order is constructor, then BuildInstances,
 * then BuildFlows.
 */
using System;
using DALVIZO.AppDesigner.WPF.FlowChartItems;
using DALVIZO.AppDesigner.WPF.Setters;
using DALVIZO.AppDesigner.WPF.TreeViewItems;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Interfaces;
using DALVIZO.AppDesigner.Core.Patterns;
using DALVIZO.AppDesigner.WPF;
using DALVIZO.AppDesigner.WPF.ConvertTypes;
using DALVIZO.AppDesigner.WPF.Filters;
using DALVIZO.AppDesigner.WPF.TypeConverters;
using DALVIZO.AppDesigner.WPF.Senders;
using DALVIZO.AppDesigner.WPF.Preparers;
using DALVIZO.AppDesigner.WPF.Renderers;
using DALVIZO.AppDesigner.WPF.Presenters;
using DALVIZO.AppDesigner.WPF.Caches;
using DALVIZO.AppDesigner.WPF.Confirmers;
using DALVIZO.AppDesigner.WPF.EventHandler;
using DALVIZO.AppDesigner.WPF.Removers;

namespace DALVIZO.AppDesigner
{
    // flow: RemoveCodeStepFlowMapItemFlow
    public partial class RemoveCodeStepFlowMapItemFlow 
    {
        /// <summary>
        /// The child is created in the constructor rather than in BuildInstances, so it already
        /// exists when BuildInstances passes appBuilder on to it.
        /// </summary>
        public ClearSelectedSingleItemCache ClearSelectedSingleItemCacheInstance { get; private set; }
        public FlowMapStepTreeViewItem FlowMapStepTreeViewItemInstance { get; set; }
        public StepMapPathTreeViewItem StepMapPathTreeViewItemInstance { get; set; }
        ConvertToFlowMapItem _ConvertToFlowMapItem1 = null;
        ConvertToFlowMapItem _ConvertToFlowMapItem2 = null;
        SendUIControls _SendUIControls = null;
        HandleButtonClickEvent _HandleButtonClickEvent = null;
        FilterFlowMapItem _FilterFlowMapItem = null;
        ConfirmItemRemove _ConfirmItemRemove = null;
        RemoveItem _RemoveItem = null;
        ConvertToParentFlowMapItem _ConvertToParentFlowMapItem = null;
        AppFlowMapItemCache _AppFlowMapItemCache = null;
        FlowChartStepItem _FlowChartStepItem = null;
        ItemCache _ItemCache = null;
        SendCachedItem _SendCachedItem = null;
        /// <summary>
        /// This is the only link from ConfirmItemRemove to RemoveItem; its QueueSingleTask option
        /// is set once here and applies to every removal this flow performs.
        /// </summary>
        public TaskAsynchronizer< IItem > _AsynchronizeQueueSingleTask = null;
        public ConvertToTrigger< AppFlowMapItem > _ConvertAnythingToTrigger1 = null;
        // flow: RemoveCodeStepFlowMapItemFlow
        public RemoveCodeStepFlowMapItemFlow()
        {
            // build child instances
            ClearSelectedSingleItemCacheInstance = new ClearSelectedSingleItemCache();
        }
        public void BuildInstances(AppBuilder appBuilder)
        {
            _ConvertToFlowMapItem1 = new ConvertToFlowMapItem();
            _ConvertToFlowMapItem2 = new ConvertToFlowMapItem();
            // get instance defined in appBuilder
            _SendUIControls = appBuilder.SingleInstances.SendUIControlsInstance;
            _HandleButtonClickEvent = new HandleButtonClickEvent();
            _FilterFlowMapItem = new FilterFlowMapItem();
            _ConfirmItemRemove = new ConfirmItemRemove();
            _RemoveItem = new RemoveItem();
            _ConvertToParentFlowMapItem = new ConvertToParentFlowMapItem();
            _AppFlowMapItemCache = new AppFlowMapItemCache();
            // get instance defined in appBuilder
            _FlowChartStepItem = appBuilder.SingleInstances.FlowChartStepItemInstance;
            // get instance defined in appBuilder
            _ItemCache = appBuilder.SingleInstances.ItemCacheInstance;
            _SendCachedItem = new SendCachedItem();
            _AsynchronizeQueueSingleTask = new TaskAsynchronizer< IItem >(TaskLockOptions.QueueSingleTask);
            _ConvertAnythingToTrigger1 = new ConvertToTrigger< AppFlowMapItem >();
            // BuildInstances call for child instances
            ClearSelectedSingleItemCacheInstance.BuildInstances(appBuilder);
        }
        public void BuildFlows()
        {
            // flow: RemoveCodeStepFlowMapItemFlow
            // connect pins
            _SendUIControls.RemoveButtonControl += _HandleButtonClickEvent.In;
            // A click carries no item; it only triggers _SendCachedItem, which sends the item it
            // received through ItemCacheIn, wired below.
            _HandleButtonClickEvent.Out += _SendCachedItem.TriggerIn;
            // Both entry paths meet at the filter: cached items from the button arrive here, and
            // the three RemoveClicked events below arrive the same way.
            _ConvertToFlowMapItem1.Out += _FilterFlowMapItem.PassIsCodeStepItemThrough;
            _FilterFlowMapItem.Out += _ConfirmItemRemove.In;
            // Only items that pass the filter and then the confirmation reach the asynchronizer.
            _ConfirmItemRemove.Out += _AsynchronizeQueueSingleTask.DefaultInputPin;
            _AsynchronizeQueueSingleTask.DefaultOutputPin += _RemoveItem.In;
            // RemoveItem's output is converted again and mapped to its parent flow map item, and
            // that parent is what ends up in _AppFlowMapItemCache.
            _RemoveItem.Out += _ConvertToFlowMapItem2.Item;
            _ConvertToFlowMapItem2.Out += _ConvertToParentFlowMapItem.FlowMapItemInputPin;
            _ConvertToParentFlowMapItem.DefaultOutputPin += _AppFlowMapItemCache.ValueInputPin;
            _AppFlowMapItemCache.ValueOutputPin += _ConvertAnythingToTrigger1.DefaultInputPin;
            _ConvertAnythingToTrigger1.DefaultOutputPin += ClearSelectedSingleItemCacheInstance.TriggerIn;
            // The child's completion is passed out as this flow's TriggerOut, which is read when
            // the child fires.
            ClearSelectedSingleItemCacheInstance.TriggerOut += ()=>TriggerOut();
            // RemoveClicked is reached through the type name, so these subscribe to a type-level
            // event: a click on any instance reaches this flow, and each extra BuildFlows call
            // adds another handler.
            FlowChartStepItem.RemoveClicked += _FilterFlowMapItem.PassIsCodeStepItemThrough;
            FlowMapStepTreeViewItem.RemoveClicked += _FilterFlowMapItem.PassIsCodeStepItemThrough;
            StepMapPathTreeViewItem.RemoveClicked += _FilterFlowMapItem.PassIsCodeStepItemThrough;
            _ItemCache.InstanceOut += _SendCachedItem.ItemCacheIn;
            _SendCachedItem.Out += _ConvertToFlowMapItem1.Item;
            // BuildFlows call for child instances
            ClearSelectedSingleItemCacheInstance.BuildFlows();
        }
        /// <summary>
        /// Configure and Initialize hold nothing here; they only pass the value on to the child
        /// flow.
        /// </summary>
        public void Configure(object value)
        {
            // pass this value to the child flow too
            ClearSelectedSingleItemCacheInstance.Configure(value);
        }
        public void Initialize(object value)
        {
            // pass this value to the child flow too
            ClearSelectedSingleItemCacheInstance.Initialize(value);
        }
        // the output trigger-pin
        public event Action TriggerOut; void RaiseTriggerOut(){ TriggerOut(); } // FlowPin OUT!
    }
}
