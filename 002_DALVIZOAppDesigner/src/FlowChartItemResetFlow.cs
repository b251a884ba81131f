/*
 * Handles reset clicks on flow-chart pins and wires. Caption-position resets from step pins, flow
 * pins and wires, and wire-point resets from wires, all go into one ClearDesign instance. Its
 * result is passed to UpdateItemDesigns and then surfaces as a parameterless TriggerOut.
 * BuildInstances must precede BuildFlows, since the subscriptions use the fields it fills.
 */
#pragma warning disable // design

using System;

using DALVIZO.AppBuilder.Generator;

using DALVIZO.AppDesigner.Core.Interfaces;
using DALVIZO.AppDesigner.Core.Patterns;

using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.Contracts.Interfaces;

using DALVIZO.AppDesigner.WPF.Clearers;
using DALVIZO.AppDesigner.WPF.Updaters;
using DALVIZO.AppDesigner.WPF.FlowChartItems;

namespace DALVIZO.AppDesigner
{
    public class FlowChartItemResetFlow	
    {
	
    /// <summary>
    /// The three flow-chart fields hold the builder's shared single instances, while BuildFlows
    /// subscribes to the click events through the types themselves.
    /// </summary>
    FlowChartStepPinItem _FlowChartStepPinItem = null;
    ClearDesign _ClearDesign = null;
    UpdateItemDesigns _UpdateItemDesigns = null;
    FlowChartFlowPinItem _FlowChartFlowPinItem = null;
    FlowChartWireItem _FlowChartWireItem = null;
		
        public ConvertToTrigger<IItem> _ConvertAnythingToTrigger1 = null;
        public FlowChartItemResetFlow ()
        {
        }
        public void BuildInstances(AppBuilder appBuilder)
        {
            _FlowChartStepPinItem = appBuilder.SingleInstances.FlowChartStepPinItemInstance;
            _ClearDesign = new ClearDesign ();
            _UpdateItemDesigns = new UpdateItemDesigns ();
            _FlowChartFlowPinItem = appBuilder.SingleInstances.FlowChartFlowPinItemInstance;
            _FlowChartWireItem = appBuilder.SingleInstances.FlowChartWireItemInstance;
            _ConvertAnythingToTrigger1 = new ConvertToTrigger<IItem> ();
        	
        }
        public void BuildFlows()
        {
            FlowChartStepPinItem.ResetCaptionPositionClicked += _ClearDesign.ClearCaptionPosition;
            _ClearDesign.Out += _UpdateItemDesigns.Item;
            _UpdateItemDesigns.Out += _ConvertAnythingToTrigger1.DefaultInputPin;
            _ConvertAnythingToTrigger1.DefaultOutputPin += () => TriggerOut();
            FlowChartFlowPinItem.ResetCaptionPositionClicked += _ClearDesign.ClearCaptionPosition;
            FlowChartWireItem.ResetCaptionPositionClicked += _ClearDesign.ClearCaptionPosition;
            // Wire-point resets enter ClearDesign through a different method than caption resets.
            // Both leave through the same Out, so both reach the designs updater and TriggerOut.
            FlowChartWireItem.ResetWirePointsClicked += _ClearDesign.ClearWirePoints;
        	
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
