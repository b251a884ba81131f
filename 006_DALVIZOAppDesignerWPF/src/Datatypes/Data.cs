/*
 * Plain data holders: size and margin values for a resize event, and an IItem that wraps several
 * flow chart items.
 */
using System;
using System.Collections.Generic;
using DALVIZO.AppDesigner.Contracts.Interfaces;
using DALVIZO.AppDesigner.WPF.Interfaces;

namespace DALVIZO.AppDesigner.WPF.Datatypes
{
    public class ResizeEventArgs : EventArgs
    {
        public double Height { get; set; }
        public double Width { get; set; }
        public System.Windows.Thickness Margin { get; set; }
    }

    public class MultipleFlowChartItems : IItem
    {
        public List<IFlowChartItem> FlowChartItems { get; private set; }

        public MultipleFlowChartItems(IEnumerable<IFlowChartItem> flowChartItems)
        {
            // Copies the sequence into a new list, so later changes to the source do not affect
            // this item. A null sequence makes the List constructor throw.
            FlowChartItems = new List<IFlowChartItem>(flowChartItems);
        }
    }
}
