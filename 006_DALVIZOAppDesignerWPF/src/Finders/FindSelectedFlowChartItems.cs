/*
 * Computes the new selection of chart items and emits it on Out, from a click, a drag rectangle,
 * select-all, or a re-emit of the cached selection. ItemCacheIn must run before FlowChartItemIn or
 * TriggerIn, which read the stored cache; the other inputs read the FlowChart from the global
 * cache. In a multi-selection, wires are never picked directly: once the other items are settled,
 * each wire whose two ends are both selected is added.
 */
namespace DALVIZO.AppDesigner.WPF.Finders
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows;
	using System.Windows.Input;
	using DALVIZO.AppDesigner.Contracts.BaseClasses;
	using DALVIZO.AppDesigner.Contracts.Enumerators;
	using DALVIZO.AppDesigner.WPF.Caches;
	using DALVIZO.AppDesigner.WPF.FlowChartItems;
	using DALVIZO.AppDesigner.WPF.Helpers;
	using DALVIZO.AppDesigner.WPF.Interfaces;

	public class FindSelectedFlowChartItems
	{
		private ItemCache _ItemCache;

		public void ItemCacheIn(ItemCache itemCache)
		{
			this._ItemCache = itemCache;
		}

		public void FlowChartItemIn(IFlowChartItem flowChartItem)
		{
			List<IFlowChartItem> tFlowChartItems = this._ItemCache.Value.ToFlowChartItems();
			// With Ctrl held, the click edits the existing selection. A null item leaves the
			// selection exactly as cached, wires included.
			if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
			{
				if (flowChartItem == null)
				{
				}
				else
				{
					// Always remove all wires from the selected list when that list was a multi selection, because Wire selection is done separately
					tFlowChartItems = tFlowChartItems.Where(w => !(w is FlowChartWireItem)).ToList();
					// Wires and step pins are stripped first, so the wire pass below can re-add
					// wires without duplicates and a step pin never stays selected on its own.
					tFlowChartItems = tFlowChartItems.Where(w => !(w is FlowChartStepPinItem)).ToList();
					// Remark, Pin and Step toggle themselves
					if (flowChartItem is FlowChartFlowRemarkItem | flowChartItem is FlowChartFlowPinItem | flowChartItem is FlowChartStepItem)
					{
						if (!tFlowChartItems.Remove(flowChartItem)) tFlowChartItems.Add(flowChartItem);
					}
					// Just toggles it for Parent
					else if (flowChartItem is FlowChartStepPinItem)
					{
						// A step pin stands for its step, so the click toggles the parent step
						// instead.
						FlowChartStepItem tFlowChartStepItem = ((FlowChartStepPinItem)flowChartItem).ParentStepItem;
						if (!tFlowChartItems.Remove(tFlowChartStepItem)) tFlowChartItems.Add(tFlowChartStepItem);
					}
					// Have to make sure all connected AppMapItems are selected
					else if (flowChartItem is FlowChartWireItem)
					{
						FlowChartWireItem tFlowChartWireItem = (FlowChartWireItem)flowChartItem;
						IFlowChartItem tSource = tFlowChartWireItem.WireMapItem.ToSourceFlowChartPinItem();
						if (tSource is FlowChartStepPinItem) tSource = ((FlowChartStepPinItem)tSource).ParentStepItem;
						IFlowChartItem tTarget = tFlowChartWireItem.WireMapItem.ToTargetFlowChartPinItem();
						if (tTarget is FlowChartStepPinItem) tTarget = ((FlowChartStepPinItem)tTarget).ParentStepItem;
						// The non-short-circuit & makes both Remove calls run. If both ends were
						// selected, both are dropped; otherwise both are added. So with only the
						// source selected, the source is removed and then added back at the end,
						// beside the target.
						if (tFlowChartItems.Remove(tSource) & tFlowChartItems.Remove(tTarget))
						{
						}
						else
						{
							// Add them both regardless
							tFlowChartItems.Add(tSource);
							tFlowChartItems.Add(tTarget);
						}
					}
					// Check if wires have to be selected
					AddSelectedFlowChartWireItems(Cache<FlowChart>.Value, tFlowChartItems);
				}
			}
			else
			{
				// Without Ctrl, a null item clears the selection, a click on the single selected
				// item deselects it, and any other click selects just that item.
				if (flowChartItem == null) tFlowChartItems = new List<IFlowChartItem>();
				else if (tFlowChartItems.Count == 0) tFlowChartItems.Add(flowChartItem);
				else if (tFlowChartItems.Count == 1)
				{
					if (tFlowChartItems[0] == flowChartItem) tFlowChartItems = new List<IFlowChartItem>();
					else tFlowChartItems = new List<IFlowChartItem>() { flowChartItem };
				}
				else
				{
					tFlowChartItems = new List<IFlowChartItem>() { flowChartItem };
				}
			}
			this.Out(tFlowChartItems);
		}

		public void SelectionAreaIn(Thickness area)
		{
			FlowChart flowChart = Cache<FlowChart>.Value;
			List<IFlowChartItem> tFlowChartItems = new List<IFlowChartItem>();
			// Only remarks, steps and flow pins whose border lies fully inside the drag rectangle
			// are taken, and the result replaces the selection rather than adding to it.
			foreach (FlowChartFlowRemarkItem tFlowChartFlowRemarkItem in flowChart.FlowRemarkItems) if (IsInArea(tFlowChartFlowRemarkItem.FlowRemarkBorder, area)) tFlowChartItems.Add(tFlowChartFlowRemarkItem);
			foreach (FlowChartStepItem tFlowChartStepItem in flowChart.StepItems) if (IsInArea(tFlowChartStepItem.StepBorder, area)) tFlowChartItems.Add(tFlowChartStepItem);
			foreach (FlowChartFlowPinItem tFlowChartPinItem in flowChart.InputPinItems) if (IsInArea(tFlowChartPinItem.IconBorder, area)) tFlowChartItems.Add(tFlowChartPinItem);
			foreach (FlowChartFlowPinItem tFlowChartPinItem in flowChart.OutputPinItems) if (IsInArea(tFlowChartPinItem.IconBorder, area)) tFlowChartItems.Add(tFlowChartPinItem);
			AddSelectedFlowChartWireItems(flowChart, tFlowChartItems);
			this.Out(tFlowChartItems);
		}

		public void AllItemsIn()
		{
			FlowChart flowChart = Cache<FlowChart>.Value;
			// Ctrl+A comes from anywhere in the window; with no flow charted yet there is nothing to
			// select.
			if (flowChart == null) return;
			List<IFlowChartItem> tFlowChartItems = new List<IFlowChartItem>(flowChart.FlowRemarkItems);
			tFlowChartItems.AddRange(flowChart.StepItems);
			tFlowChartItems.AddRange(flowChart.InputPinItems);
			tFlowChartItems.AddRange(flowChart.OutputPinItems);
			AddSelectedFlowChartWireItems(flowChart, tFlowChartItems);
			this.Out(tFlowChartItems);
		}

		public void TriggerIn()
		{
			this.Out(this._ItemCache.Value.ToFlowChartItems());
		}

		public event Action<List<IFlowChartItem>> Out;

		#region ============================================================ METHODS ============================================================

		private static bool IsInArea(FrameworkElement frameworkElement, Thickness area)
		{
			// The area is a Thickness used as a rectangle in chart coordinates, and the element's
			// Margin gives its top-left corner. An element with margin (10, 20), width 50 and
			// height 30 fits an area with Right 60 and Bottom 50 exactly, because edges count as
			// inside. A NaN Width or Height fails every comparison, so such an element is not
			// picked.
			if (frameworkElement.Margin.Left >= area.Left &&
				frameworkElement.Margin.Top >= area.Top &&
				frameworkElement.Margin.Top + frameworkElement.Height <= area.Bottom &&
				frameworkElement.Margin.Left + frameworkElement.Width <= area.Right) return true;
			else return false;
		}

		/// <summary>
		/// Adds every wire of the chart whose source and target ends are both in the given list. It
		/// does not check whether a wire is already present.
		/// </summary>
		private static void AddSelectedFlowChartWireItems(FlowChart flowChart, List<IFlowChartItem> flowChartItems)
		{
			foreach (FlowChartWireItem tFlowChartWireItem in flowChart.WireItems)
			{
				bool tSourceIsIn = false;
				// An empty source step key means the wire starts at one of the flow's own input
				// pins, matched by pin key among the selected flow pins with direction In.
				// Otherwise the source step itself must be selected, matched by key name.
				if (String.IsNullOrEmpty(tFlowChartWireItem.WireMapItem.Source.StepKeyName))
				{
					foreach (IFlowChartItem flowChartItem in flowChartItems.Where(w => w is FlowChartFlowPinItem))
					{
						FlowChartFlowPinItem tFlowChartFlowPinItem = (FlowChartFlowPinItem)flowChartItem;
						tSourceIsIn |= tFlowChartFlowPinItem.PinItem.Direction == Directions.In && tFlowChartFlowPinItem.PinItem.KeyName == tFlowChartWireItem.WireMapItem.Source.PinKeyName;
					}
				}
				else
				{
					foreach (IFlowChartItem flowChartItem in flowChartItems.Where(w => w is FlowChartStepItem))
					{
						FlowChartStepItem tFlowChartStepItem = (FlowChartStepItem)flowChartItem;
						tSourceIsIn |= tFlowChartStepItem.FlowMapItem.KeyName == tFlowChartWireItem.WireMapItem.Source.StepKeyName;
					}
				}
				bool tTargetIsIn = false;
				// Likewise, an empty target step key means the wire ends at a flow output pin, so
				// only selected flow pins with direction Out can match it.
				if (String.IsNullOrEmpty(tFlowChartWireItem.WireMapItem.Target.StepKeyName))
				{
					foreach (IFlowChartItem flowChartItem in flowChartItems.Where(w => w is FlowChartFlowPinItem))
					{
						FlowChartFlowPinItem tFlowChartFlowPinItem = (FlowChartFlowPinItem)flowChartItem;
						tTargetIsIn |= tFlowChartFlowPinItem.PinItem.Direction == Directions.Out && tFlowChartFlowPinItem.PinItem.KeyName == tFlowChartWireItem.WireMapItem.Target.PinKeyName;
					}
				}
				else
				{
					foreach (IFlowChartItem flowChartItem in flowChartItems.Where(w => w is FlowChartStepItem))
					{
						FlowChartStepItem tFlowChartStepItem = (FlowChartStepItem)flowChartItem;
						tTargetIsIn |= tFlowChartStepItem.FlowMapItem.KeyName == tFlowChartWireItem.WireMapItem.Target.StepKeyName;
					}
				}
				if (tSourceIsIn & tTargetIsIn)
				{
					flowChartItems.Add(tFlowChartWireItem);
				}
			}
		}

		#endregion
	}
}
