/*
 * Redraws the wire views that depend on a flow chart item after it changes, then passes the item
 * on through Out. A selected item picks its wires from the shared Cache<FlowChart>.Value.WireItems
 * by key names. Flow pins match wires whose step key is empty on the pin's side, steps match wires
 * at either end, and step pins need both the step key and the pin key to match. An unselected item
 * instead redraws every wire that is still selected. Out needs a subscriber, since the event is
 * invoked without a null check.
 */
using System;
using System.Linq;
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.Contracts.Enumerators;
using DALVIZO.AppDesigner.WPF.FlowChartItems;
using DALVIZO.AppDesigner.WPF.Interfaces;

namespace DALVIZO.AppDesigner.WPF.Updaters
{
	public class UpdateDependentFlowChartItemViews
	{
		public event Action<IFlowChartItem> Out;
		public void In(IFlowChartItem flowChartItem)
		{
			// The dragged or resized item, selected alone or among others, redraws its own wires.
			if (flowChartItem.IsSelected == SelectionModes.SingleSelected || flowChartItem.IsSelected == SelectionModes.MultiSelected)
			{
				// Remark items redraw nothing here but still reach Out.
				if (flowChartItem is FlowChartFlowRemarkItem)
				{
				}
				else if (flowChartItem is FlowChartFlowPinItem)
				{
					var tFlowChartFlowPinItem = (FlowChartFlowPinItem)flowChartItem;
					switch (tFlowChartFlowPinItem.PinItem.Direction)
					{
						// An input pin of the flow has no step, so its wires are found by an empty
						// source step key plus a source pin key equal to the pin's KeyName.
						case Directions.In:
							foreach (var tFlowChartWireItem in Cache<FlowChart>.Value.WireItems.Where(w =>
								string.IsNullOrEmpty(w.WireMapItem.Source.StepKeyName) && w.WireMapItem.Source.PinKeyName == tFlowChartFlowPinItem.PinItem.KeyName).ToList())
							{
								tFlowChartWireItem.UpdateView();
							}
							break;
						// The output flow pin mirrors the input case on the target end: empty
						// target step key and matching target pin key.
						case Directions.Out:
							foreach (var tFlowChartWireItem in Cache<FlowChart>.Value.WireItems.Where(w =>
								string.IsNullOrEmpty(w.WireMapItem.Target.StepKeyName) && w.WireMapItem.Target.PinKeyName == tFlowChartFlowPinItem.PinItem.KeyName).ToList())
							{
								tFlowChartWireItem.UpdateView();
							}
							break;
						// Any other direction throws before Out is raised.
						default:
							throw new NotSupportedException();
					}
				}
				else if (flowChartItem is FlowChartStepItem)
				{
					var tFlowChartStepItem = (FlowChartStepItem)flowChartItem;
					// Wires leaving the step are redrawn first, then wires entering it, so a wire
					// from the step back to itself is redrawn twice.
					foreach (var tFlowChartWireItem in Cache<FlowChart>.Value.WireItems.Where(w =>
						w.WireMapItem.Source.StepKeyName == tFlowChartStepItem.FlowMapItem.KeyName).ToList())
					{
						tFlowChartWireItem.UpdateView();
					}
					foreach (var tFlowChartWireItem in Cache<FlowChart>.Value.WireItems.Where(w =>
						w.WireMapItem.Target.StepKeyName == tFlowChartStepItem.FlowMapItem.KeyName).ToList())
					{
						tFlowChartWireItem.UpdateView();
					}
				}
				else if (flowChartItem is FlowChartStepPinItem)
				{
					var tFlowChartStepPinItem = (FlowChartStepPinItem)flowChartItem;
					switch (tFlowChartStepPinItem.PinItem.Direction)
					{
						case Directions.In:
							// Both the parent step's key and the pin key must match, so a pin with
							// the same key on another step is not picked up.
							foreach (var tFlowChartWireItem in Cache<FlowChart>.Value.WireItems
								.Where(w =>
									w.WireMapItem.Target.StepKeyName == tFlowChartStepPinItem.ParentStepItem.FlowMapItem.KeyName &&
									w.WireMapItem.Target.PinKeyName == tFlowChartStepPinItem.PinItem.KeyName).ToList())
							{
								tFlowChartWireItem.UpdateView();
							}
							break;
						case Directions.Out:
							foreach (var tFlowChartWireItem in Cache<FlowChart>.Value.WireItems
								.Where(w =>
									w.WireMapItem.Source.StepKeyName == tFlowChartStepPinItem.ParentStepItem.FlowMapItem.KeyName &&
									w.WireMapItem.Source.PinKeyName == tFlowChartStepPinItem.PinItem.KeyName)
								.ToList())
							{
								tFlowChartWireItem.UpdateView();
							}
							break;
						default:
							throw new NotSupportedException();
					}
				}
				else
				{
					throw new ArgumentOutOfRangeException("flowChartItem");
				}
			}
			else if (flowChartItem.IsSelected == SelectionModes.NotSelected)
			{
				// This redraws every selected wire, whether or not it is attached to the item
				// passed in.
				foreach (FlowChartWireItem tFlowChartWireItem in Cache<FlowChart>.Value.WireItems.Where(w =>
					w.IsSelected != SelectionModes.NotSelected))
				{
					tFlowChartWireItem.UpdateView();
				}
			}
			else
			{
				// A SelectionModes value outside the three handled ones throws here.
				throw new ArgumentOutOfRangeException("flowChartItem");
			}

			// Reached only when no branch threw.
			Out(flowChartItem);
		}
	}
}
