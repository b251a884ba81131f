/*
 * Fixes SplitToMultipleOutputs to IFlowChartItem and Point and adds no members, so all behaviour
 * is inherited.
 */
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.WPF.FlowChartItems;
using DALVIZO.AppDesigner.WPF.Interfaces;
using System.Windows;

namespace DALVIZO.AppDesigner.WPF.Splitters
{
    public class SplitFlowChartItemPoint : SplitToMultipleOutputs<IFlowChartItem, Point>
    {
    }
}
