/*
 * Removes unused pins from a step map item chosen in a tree view, then refreshes its parent flow
 * map item. The click passes through a queue-single-task asynchronizer to RemoveUnusedPinItems.
 * The result is converted back to a step map item, then to a flow map item that is stored via
 * SetItemCache, then converted again. Finally it is resolved to its parent flow map item and
 * placed in an AppFlowMapItemCache, whose output becomes TriggerOut.
 */
#pragma warning disable // design

using System;

using DALVIZO.AppBuilder.Generator;

using DALVIZO.AppDesigner.Core.Interfaces;
using DALVIZO.AppDesigner.Core.Patterns;

using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.BaseClasses;

using DALVIZO.AppDesigner.WPF.ConvertTypes;
using DALVIZO.AppDesigner.WPF.Caches;
using DALVIZO.AppDesigner.WPF.Setters;
using DALVIZO.AppDesigner.WPF.Removers;
using DALVIZO.AppDesigner.WPF.TreeViewItems;
using DALVIZO.AppDesigner.WPF.TypeConverters;

namespace DALVIZO.AppDesigner
{
    public class RemoveUnusedStepMapItemPinsFlow	
    {
	
        public StepMapStepTreeViewItem StepMapStepTreeViewItemInstance {get; set;}
    ConvertToFlowMapItem _ConvertToFlowMapItem1 = null;
    /// <summary>
    /// Two separate converters are needed because flow map conversion happens twice: before
    /// SetItemCache from a step map item, and after it from a general item.
    /// </summary>
    ConvertToFlowMapItem _ConvertToFlowMapItem2 = null;
    RemoveUnusedPinItems _RemoveUnusedPinItems = null;
    SetItemCache _SetItemCache = null;
    ConvertToParentFlowMapItem _ConvertToParentFlowMapItem = null;
    /// <summary>
    /// Created per flow rather than taken from the builder's single instances, so the value it
    /// holds is reached only through this field.
    /// </summary>
    AppFlowMapItemCache _AppFlowMapItemCache = null;
    ConvertToStepMapItem _ConvertToStepMapItem = null;
    ItemCache _ItemCache = null;
		
        public TaskAsynchronizer<AppStepMapItem> _AsynchronizeQueueSingleTask = null;
        public ConvertToTrigger<AppFlowMapItem> _ConvertAnythingToTrigger1 = null;
        public RemoveUnusedStepMapItemPinsFlow ()
        {
        }
        public void BuildInstances(AppBuilder appBuilder)
        {
            _ConvertToFlowMapItem1 = new ConvertToFlowMapItem ();
            _ConvertToFlowMapItem2 = new ConvertToFlowMapItem ();
            _RemoveUnusedPinItems = new RemoveUnusedPinItems ();
            _SetItemCache = new SetItemCache ();
            _ConvertToParentFlowMapItem = new ConvertToParentFlowMapItem ();
            _AppFlowMapItemCache = new AppFlowMapItemCache ();
            _ConvertToStepMapItem = new ConvertToStepMapItem ();
            _ItemCache = appBuilder.SingleInstances.ItemCacheInstance;
            _AsynchronizeQueueSingleTask = new TaskAsynchronizer<DALVIZO.AppDesigner.Contracts.DataTypes.AppStepMapItem>(TaskLockOptions.QueueSingleTask);
            _ConvertAnythingToTrigger1 = new ConvertToTrigger<AppFlowMapItem> ();
        	
        }
        public void BuildFlows()
        {
            // The subscriptions are listed out of data order. That is harmless as long as all of
            // them are made before the click event fires.
            StepMapStepTreeViewItem.RemoveUnusedPinsClicked += _AsynchronizeQueueSingleTask.DefaultInputPin;
            _AsynchronizeQueueSingleTask.DefaultOutputPin += _RemoveUnusedPinItems.StepMapItem;
            _RemoveUnusedPinItems.Out += _ConvertToStepMapItem.Item;
            _ConvertToFlowMapItem1.Out += _SetItemCache.ItemIn;
            _SetItemCache.Out += _ConvertToFlowMapItem2.Item;
            _ConvertToFlowMapItem2.Out += _ConvertToParentFlowMapItem.FlowMapItemInputPin;
            _ConvertToParentFlowMapItem.DefaultOutputPin += _AppFlowMapItemCache.ValueInputPin;
            _AppFlowMapItemCache.ValueOutputPin += _ConvertAnythingToTrigger1.DefaultInputPin;
            _ConvertAnythingToTrigger1.DefaultOutputPin += () => TriggerOut();
            _ConvertToStepMapItem.Out += _ConvertToFlowMapItem1.StepMapItem;
            // SetItemCache receives the shared ItemCache only through this event.
            _ItemCache.InstanceOut += _SetItemCache.ItemCacheIn;
        	
        }
        public void Configure (Object value)
        {
        }
        public void Initialize (Object value)
        {
        }
		
        public event Action TriggerOut;
    }
}
