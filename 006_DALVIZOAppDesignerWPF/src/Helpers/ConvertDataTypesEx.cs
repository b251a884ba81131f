/*
 * Maps between the definition items (remark, flow map, pin and wire items) and the flow chart
 * items drawn for them, in both directions. Each lookup reads the chart held in
 * Cache<FlowChart>.Value and searches its remark, step, pin and wire lists, either by key names or
 * by comparing the wrapped item with ==. Lookups that find nothing return null rather than
 * throwing, so callers must allow for items that are not on the chart. ToItem goes the other way:
 * it unwraps a chart item, and it wraps two or more chart items in a MultipleFlowChartItems.
 * ToFlowChartItems expands such a multiple selection back into single chart items.
 */
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Interfaces;
using DALVIZO.AppDesigner.Contracts.Enumerators;
using DALVIZO.AppDesigner.WPF.Datatypes;
using DALVIZO.AppDesigner.WPF.FlowChartItems;
using DALVIZO.AppDesigner.WPF.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DALVIZO.AppDesigner.WPF.Helpers {
  internal static class ConvertDataTypesEx {

    #region Methods
    /// <summary>
    /// An empty source StepKeyName means the wire starts at one of the chart's own input pins.
    /// Otherwise the step is found by key and its output pin is found by PinKeyName. The result is
    /// null if either key has no match.
    /// </summary>
    internal static IFlowChartItem ToSourceFlowChartPinItem(this AppWireMapItem wireMapItem) {
      if(string.IsNullOrEmpty(wireMapItem.Source.StepKeyName)) return Cache<FlowChart>.Value.InputPinItems.FirstOrDefault(w => w.PinItem.KeyName == wireMapItem.Source.PinKeyName);

      var tStepItem = Cache<FlowChart>.Value.StepItems.FirstOrDefault(w => w.FlowMapItem.KeyName == wireMapItem.Source.StepKeyName);
      if(tStepItem == null) return null;
      return tStepItem.OutputPinItems.FirstOrDefault(w => w.PinItem.KeyName == wireMapItem.Source.PinKeyName);
    }

    /// <summary>
    /// This mirrors the source lookup. An empty target StepKeyName means one of the chart's own
    /// output pins; otherwise the pin is an input pin of the named step.
    /// </summary>
    internal static IFlowChartItem ToTargetFlowChartPinItem(this AppWireMapItem wireMapItem) {
      if(string.IsNullOrEmpty(wireMapItem.Target.StepKeyName)) return Cache<FlowChart>.Value.OutputPinItems.FirstOrDefault(w => w.PinItem.KeyName == wireMapItem.Target.PinKeyName);

      var tStepItem = Cache<FlowChart>.Value.StepItems.FirstOrDefault(w => w.FlowMapItem.KeyName == wireMapItem.Target.StepKeyName);
      if(tStepItem == null) return null;
      return tStepItem.InputPinItems.FirstOrDefault(w => w.PinItem.KeyName == wireMapItem.Target.PinKeyName);
    }

    internal static IFlowChartItem ToFlowChartItem(IItem item) {
      var flowChart = Cache<FlowChart>.Value;

      if(item == null) return null;
      if(item is AppFlowRemarkItem) return flowChart.FlowRemarkItems.FirstOrDefault(w => w.FlowRemarkItem == item);
      if(item is AppFlowMapItem) return flowChart.StepItems.FirstOrDefault(w => w.FlowMapItem == item);
      if(item is AppPinItem) {
        var tItem = (AppPinItem)item;
        // A pin whose parent is the chart's own flow map item belongs to the flow's edge. Its
        // Direction picks the input or the output list, and any other direction throws
        // NotSupportedException.
        if(flowChart.FlowMapItem == tItem.Parent) {
          switch(tItem.Direction) {
            case Directions.In: return flowChart.InputPinItems.FirstOrDefault(w => w.PinItem == item);
            case Directions.Out: return flowChart.OutputPinItems.FirstOrDefault(w => w.PinItem == item);
            default: throw new NotSupportedException();
          }
        } else {
          // cann also be a reference on a Step CustomPinItem
          FlowChartStepItem tFlowChartStepItem;
          // A pin of a step is found through the step whose FlowMapItem is its parent. A pin whose
          // parent is an AppStepMapItem yields null here, and any other parent type throws.
          if(tItem.Parent is AppFlowMapItem) tFlowChartStepItem = flowChart.StepItems.FirstOrDefault(w => w.FlowMapItem == tItem.Parent);
          else if(tItem.Parent is AppStepMapItem) tFlowChartStepItem = null;
          else throw new ArgumentOutOfRangeException($"ConvertToFlowChartItem.Item: Parent type '{tItem.Parent.GetType().ToString()}' is not possible in case aof AppPinItem");

          if(tFlowChartStepItem == null) return null;
          switch(tItem.Direction) {
            case Directions.In: return tFlowChartStepItem.InputPinItems.FirstOrDefault(w => w.PinItem == tItem);
            case Directions.Out: return tFlowChartStepItem.OutputPinItems.FirstOrDefault(w => w.PinItem == tItem);
            default: throw new NotSupportedException();
          }
        }
      }
      if(item is AppWireMapItem) return flowChart.WireItems.FirstOrDefault(w => w.WireMapItem == item);
      // Item types not handled above map to no chart item.
      return null;
    }

    /// <summary>
    /// The result is never null: a null item gives an empty list, and an item missing from the
    /// chart also gives an empty list.
    /// </summary>
    internal static List<IFlowChartItem> ToFlowChartItems(this IItem item) {
      if(item == null) return new List<IFlowChartItem>();

      // A multiple selection maps each of its items onto the chart drawn now, as a single item
      // is; items no longer on the chart are left out.
      if(item is MultipleFlowChartItems) return ((MultipleFlowChartItems)item).FlowChartItems.Select(s => ToFlowChartItem(s.ToItem())).Where(w => w != null).ToList();

      var res = new List<IFlowChartItem>();
      var tItem = ToFlowChartItem(item);
      if(tItem != null) res.Add(tItem);
      return res;
    }

    /// <summary>
    /// A null or empty sequence gives null, and a single item gives its own unwrapped item. For
    /// example, selecting two steps gives one MultipleFlowChartItems holding both. Count() is
    /// called twice, so a lazy sequence is enumerated more than once.
    /// </summary>
    internal static IItem ToItem(this IEnumerable<IFlowChartItem> flowChartItems) {
      if(flowChartItems == null) return null;
      if(flowChartItems.Count() == 0) return null;
      if(flowChartItems.Count() == 1) return ToItem(flowChartItems.First());

      return new MultipleFlowChartItems(flowChartItems);
    }

    /// <summary>
    /// Flow pins and step pins both unwrap to their PinItem. Any chart item type not listed throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    internal static IItem ToItem(this IFlowChartItem flowChartItem) {
      if(flowChartItem is FlowChartFlowRemarkItem) return ((FlowChartFlowRemarkItem)flowChartItem).FlowRemarkItem;
      if(flowChartItem is FlowChartStepItem) return ((FlowChartStepItem)flowChartItem).FlowMapItem;
      if(flowChartItem is FlowChartFlowPinItem) return ((FlowChartFlowPinItem)flowChartItem).PinItem;
      if(flowChartItem is FlowChartStepPinItem) return ((FlowChartStepPinItem)flowChartItem).PinItem;
      if(flowChartItem is FlowChartWireItem) return ((FlowChartWireItem)flowChartItem).WireMapItem;
      throw new ArgumentOutOfRangeException("flowChartItem");
    }
    #endregion //Methodes
  }
}
