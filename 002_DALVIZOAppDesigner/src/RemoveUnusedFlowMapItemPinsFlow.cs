/*
 * Removes unused pins from a flow map item when a flow-chart step requests it. The clicked
 * AppFlowMapItem goes through a queue-single-task asynchronizer to RemoveUnusedPinItems. The
 * result is then stored via SetItemCache before a parameterless TriggerOut is raised. SetItemCache
 * gets the shared ItemCache only through its InstanceOut event, so that subscription must exist
 * before the cache raises it.
 */
#pragma warning disable // design

using System;

using DALVIZO.AppBuilder.Generator;

using DALVIZO.AppDesigner.Core.Interfaces;
using DALVIZO.AppDesigner.Core.Patterns;

using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.Contracts.Interfaces;

using DALVIZO.AppDesigner.WPF.Caches;
using DALVIZO.AppDesigner.WPF.Setters;
using DALVIZO.AppDesigner.WPF.Removers;
using DALVIZO.AppDesigner.WPF.FlowChartItems;

namespace DALVIZO.AppDesigner
{
    public class RemoveUnusedFlowMapItemPinsFlow	
    {
	
    FlowChartStepItem _FlowChartStepItem = null;
    RemoveUnusedPinItems _RemoveUnusedPinItems = null;
    SetItemCache _SetItemCache = null;
    /// <summary>
    /// Shared single instance from the builder; unlike the remover and setter, it is not created
    /// per flow.
    /// </summary>
    ItemCache _ItemCache = null;
		
        public TaskAsynchronizer<AppFlowMapItem> _AsynchronizeQueueSingleTask = null;
        public ConvertToTrigger<IItem> _ConvertAnythingToTrigger1 = null;
        public RemoveUnusedFlowMapItemPinsFlow ()
        {
        }
        public void BuildInstances(AppBuilder appBuilder)
        {
            _FlowChartStepItem = appBuilder.SingleInstances.FlowChartStepItemInstance;
            _RemoveUnusedPinItems = new RemoveUnusedPinItems ();
            _SetItemCache = new SetItemCache ();
            _ItemCache = appBuilder.SingleInstances.ItemCacheInstance;
            _AsynchronizeQueueSingleTask = new TaskAsynchronizer<DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItem>(TaskLockOptions.QueueSingleTask);
            _ConvertAnythingToTrigger1 = new ConvertToTrigger<IItem> ();
        	
        }
        public void BuildFlows()
        {
            // The click does not call the remover directly; removal runs only when the
            // asynchronizer emits on its DefaultOutputPin.
            FlowChartStepItem.RemoveUnusedPinsClicked += _AsynchronizeQueueSingleTask.DefaultInputPin;
            _AsynchronizeQueueSingleTask.DefaultOutputPin += _RemoveUnusedPinItems.FlowMapItem;
            _RemoveUnusedPinItems.Out += _SetItemCache.ItemIn;
            _SetItemCache.Out += _ConvertAnythingToTrigger1.DefaultInputPin;
            // The lambda reads TriggerOut when it fires, so subscribers added later are included.
            _ConvertAnythingToTrigger1.DefaultOutputPin += () => TriggerOut();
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
