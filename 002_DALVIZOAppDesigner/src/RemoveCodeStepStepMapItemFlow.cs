/*
 * Takes a type-level RemoveClicked event from StepMapStepTreeViewItem and runs it through
 * FilterStepMapItem, ConfirmItemRemove and a queued asynchronizer into RemoveItem. The result is
 * mapped from a step map item to a flow map item, then to its parent flow map item, and stored in
 * _AppFlowMapItemCache. The cache's output becomes a trigger for the child
 * ClearSelectedSingleItemCache, whose TriggerOut is raised as this flow's TriggerOut. Unlike
 * RemoveCodeStepFlowMapItemFlow, this flow has no button or cached-item entry. Calls must go
 * constructor, then BuildInstances, then BuildFlows, and each is passed on to the child.
 */
using System;
using DALVIZO.AppBuilder;
using DALVIZO.AppDesigner.WPF.FlowChartItems;
using DALVIZO.AppDesigner.WPF.Senders;
using DALVIZO.AppDesigner.WPF.Setters;
using DALVIZO.AppDesigner.WPF.TreeViewItems;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Interfaces;
using DALVIZO.AppDesigner.Core.Patterns;
using DALVIZO.AppDesigner.WPF.Caches;
using DALVIZO.AppDesigner.WPF.Confirmers;
using DALVIZO.AppDesigner.WPF.ConvertTypes;
using DALVIZO.AppDesigner.WPF.Filters;
using DALVIZO.AppDesigner.WPF.Removers;
using DALVIZO.AppDesigner.WPF.TypeConverters;

namespace DALVIZO.AppDesigner
{
    // flow: RemoveCodeStepStepMapItemFlow
    public partial class RemoveCodeStepStepMapItemFlow 
    {
        /// <summary>
        /// The child is created in the constructor so that BuildInstances can pass appBuilder to
        /// it; through it this flow uses the shared ItemCacheInstance.
        /// </summary>
        public ClearSelectedSingleItemCache ClearSelectedSingleItemCacheInstance { get; private set; }
        public StepMapStepTreeViewItem StepMapStepTreeViewItemInstance { get; set; }
        ConfirmItemRemove _ConfirmItemRemove = null;
        RemoveItem _RemoveItem = null;
        ConvertToStepMapItem _ConvertToStepMapItem = null;
        ConvertToFlowMapItem _ConvertToFlowMapItem = null;
        ConvertToParentFlowMapItem _ConvertToParentFlowMapItem = null;
        AppFlowMapItemCache _AppFlowMapItemCache = null;
        FilterStepMapItem _FilterStepMapItem = null;
        /// <summary>
        /// The asynchronizer sits between ConfirmItemRemove and RemoveItem, so RemoveItem is never
        /// called straight from the confirmation.
        /// </summary>
        public TaskAsynchronizer< IItem > _AsynchronizeQueueSingleTask = null;
        public ConvertToTrigger< AppFlowMapItem > _ConvertAnythingToTrigger1 = null;
        // flow: RemoveCodeStepStepMapItemFlow
        public RemoveCodeStepStepMapItemFlow()
        {
            // build child instances
            ClearSelectedSingleItemCacheInstance = new ClearSelectedSingleItemCache();
        }
        public void BuildInstances(AppBuilder appBuilder)
        {
            _ConfirmItemRemove = new ConfirmItemRemove();
            _RemoveItem = new RemoveItem();
            _ConvertToStepMapItem = new ConvertToStepMapItem();
            _ConvertToFlowMapItem = new ConvertToFlowMapItem();
            _ConvertToParentFlowMapItem = new ConvertToParentFlowMapItem();
            // This is a fresh cache owned by this flow, not one taken from
            // appBuilder.SingleInstances.
            _AppFlowMapItemCache = new AppFlowMapItemCache();
            _FilterStepMapItem = new FilterStepMapItem();
            _AsynchronizeQueueSingleTask = new TaskAsynchronizer< IItem >(TaskLockOptions.QueueSingleTask);
            _ConvertAnythingToTrigger1 = new ConvertToTrigger< AppFlowMapItem >();
            // BuildInstances call for child instances
            ClearSelectedSingleItemCacheInstance.BuildInstances(appBuilder);
        }
        public void BuildFlows()
        {
            // flow: RemoveCodeStepStepMapItemFlow
            // connect pins
            _ConfirmItemRemove.Out += _AsynchronizeQueueSingleTask.DefaultInputPin;
            _AsynchronizeQueueSingleTask.DefaultOutputPin += _RemoveItem.In;
            // Two conversions are needed: RemoveItem's output first becomes a step map item, and
            // that goes into the converter's StepMapItem pin rather than its Item pin.
            _RemoveItem.Out += _ConvertToStepMapItem.Item;
            _ConvertToStepMapItem.Out += _ConvertToFlowMapItem.StepMapItem;
            _ConvertToFlowMapItem.Out += _ConvertToParentFlowMapItem.FlowMapItemInputPin;
            _ConvertToParentFlowMapItem.DefaultOutputPin += _AppFlowMapItemCache.ValueInputPin;
            _AppFlowMapItemCache.ValueOutputPin += _ConvertAnythingToTrigger1.DefaultInputPin;
            // Only once the cache has sent its value does the child flow start.
            _ConvertAnythingToTrigger1.DefaultOutputPin += ClearSelectedSingleItemCacheInstance.TriggerIn;
            ClearSelectedSingleItemCacheInstance.TriggerOut += ()=>TriggerOut();
            // Because this is a type-level event, removals from any StepMapStepTreeViewItem arrive
            // here, and calling BuildFlows twice subscribes the filter twice.
            StepMapStepTreeViewItem.RemoveClicked += _FilterStepMapItem.PassIsCodeStepItemThrough;
            _FilterStepMapItem.Out += _ConfirmItemRemove.In;
            // BuildFlows call for child instances
            ClearSelectedSingleItemCacheInstance.BuildFlows();
        }
        /// <summary>
        /// Configure and Initialize keep no state of their own; they only pass the value on to the
        /// child.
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
