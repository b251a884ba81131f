/*
 * Handles a flow-chart step's ShowAvailibalePinsClicked event by passing its AppFlowMapItem
 * through a queue-single-task asynchronizer to AddUnusedPins. The output of AddUnusedPins is
 * turned into a parameterless TriggerOut. BuildInstances must run before BuildFlows so that the
 * subscribed fields are not null.
 */
#pragma warning disable // design

using System;

using DALVIZO.AppBuilder.Generator;

using DALVIZO.AppDesigner.Core.Interfaces;
using DALVIZO.AppDesigner.Core.Patterns;

using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.BaseClasses;

using DALVIZO.AppDesigner.WPF.Adders;
using DALVIZO.AppDesigner.WPF.FlowChartItems;

namespace DALVIZO.AppDesigner
{
    public class ShowAvailablePinsFlow	
    {
	
    /// <summary>
    /// Filled from the shared single instance, but BuildFlows subscribes through the
    /// FlowChartStepItem type rather than this field.
    /// </summary>
    FlowChartStepItem _FlowChartStepItem = null;
    AddUnusedPins _AddUnusedPins = null;
		
        public TaskAsynchronizer<AppFlowMapItem> _AsynchronizeQueueSingleTask = null;
        public ConvertToTrigger<AppFlowMapItem> _ConvertAnythingToTrigger1 = null;
        public ShowAvailablePinsFlow ()
        {
        }
        public void BuildInstances(AppBuilder appBuilder)
        {
            _FlowChartStepItem = appBuilder.SingleInstances.FlowChartStepItemInstance;
            _AddUnusedPins = new AddUnusedPins ();
            _AsynchronizeQueueSingleTask = new TaskAsynchronizer<DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItem>(TaskLockOptions.QueueSingleTask);
            _ConvertAnythingToTrigger1 = new ConvertToTrigger<AppFlowMapItem> ();
        	
        }
        public void BuildFlows()
        {
            FlowChartStepItem.ShowAvailibalePinsClicked += _AsynchronizeQueueSingleTask.DefaultInputPin;
            _AsynchronizeQueueSingleTask.DefaultOutputPin += _AddUnusedPins.In;
            _AddUnusedPins.Out += _ConvertAnythingToTrigger1.DefaultInputPin;
            // TriggerOut is read only when the trigger fires, so handlers added after BuildFlows
            // are included.
            _ConvertAnythingToTrigger1.DefaultOutputPin += () => TriggerOut();
        	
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
