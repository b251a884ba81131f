/*
 * Copies the on-screen layout of a flow chart element back into the model item it displays, then
 * forwards the element on Out. The element's concrete type decides which values are read. Border
 * margins become positions, border sizes become sizes, caption placements come from extension
 * methods, and wire line end points become wire points. The int casts truncate every double, so a
 * margin of 12.7 is stored as 12.
 */
using System;
using System.Windows;
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.WPF.Interfaces;
using DALVIZO.AppDesigner.WPF.Extensions;
using DALVIZO.AppDesigner.WPF.FlowChartItems;
using DALVIZO.AppDesigner.Contracts.DataTypes;

namespace DALVIZO.AppDesigner.WPF.Setters
{
    public class SetFlowChartItemDesignProperties
    {
        public event Action<IFlowChartItem> Out;

        public void In(IFlowChartItem flowChartItem)
        {
            // The type tests run in order and the first match wins. An element of any other type
            // throws ArgumentOutOfRangeException, and nothing is sent on Out.
            if (flowChartItem is FlowChartFlowPinItem)
            {
                var flowChartFlowPinItem = (FlowChartFlowPinItem)flowChartItem;
                // The icon border's left and top margins are stored as the flow pin's position.
                flowChartFlowPinItem.PinItem.FlowPinPosition.Left = (int)flowChartFlowPinItem.IconBorder.Margin.Left;
                flowChartFlowPinItem.PinItem.FlowPinPosition.Top = (int)flowChartFlowPinItem.IconBorder.Margin.Top;
                // The caption position is written only when the pin shows a caption text block.
                // Otherwise the stored value stays as it was.
                if (flowChartFlowPinItem.CaptionTextBlock != null)
                    flowChartFlowPinItem.PinItem.FlowPinCaptionPosition = flowChartFlowPinItem.ToFlowPinCaptionRelativePosition();
            }
            else if (flowChartItem is FlowChartFlowRemarkItem)
            {
                var flowChartFlowRemarkItem = (FlowChartFlowRemarkItem)flowChartItem;
                flowChartFlowRemarkItem.FlowRemarkItem.Position.Left = (int)flowChartFlowRemarkItem.FlowRemarkBorder.Margin.Left;
                flowChartFlowRemarkItem.FlowRemarkItem.Position.Top = (int)flowChartFlowRemarkItem.FlowRemarkBorder.Margin.Top;
                flowChartFlowRemarkItem.FlowRemarkItem.Size.Height = (int)flowChartFlowRemarkItem.FlowRemarkBorder.Height;
                flowChartFlowRemarkItem.FlowRemarkItem.Size.Width = (int)flowChartFlowRemarkItem.FlowRemarkBorder.Width;
            }
            else if (flowChartItem is FlowChartStepItem)
            {
                var flowChartStepItem = (FlowChartStepItem)flowChartItem;
                flowChartStepItem.FlowMapItem.Position.Left = (int)flowChartStepItem.StepBorder.Margin.Left;
                flowChartStepItem.FlowMapItem.Position.Top = (int)flowChartStepItem.StepBorder.Margin.Top;
                flowChartStepItem.FlowMapItem.Size.Height = (int)flowChartStepItem.StepBorder.Height;
                flowChartStepItem.FlowMapItem.Size.Width = (int)flowChartStepItem.StepBorder.Width;
            }
            else if (flowChartItem is FlowChartStepPinItem)
            {
                var flowChartStepPinItem = (FlowChartStepPinItem)flowChartItem;
                // A step pin stores an edge position computed by the extension method, not raw
                // margins.
                flowChartStepPinItem.PinItem.StepPinPosition = flowChartStepPinItem.ToStepPinEdgePosition();
                if (flowChartStepPinItem.CaptionTextBlock != null)
                    flowChartStepPinItem.PinItem.StepPinCaptionPosition = flowChartStepPinItem.ToStepPinCaptionRelativePosition();

            }
            else if (flowChartItem is FlowChartWireItem)
            {
                var flowChartWireItem = (FlowChartWireItem)flowChartItem;
                if (flowChartWireItem.CaptionTextBlock != null)
                    flowChartWireItem.WireMapItem.CaptionPosition = flowChartWireItem.ToWireCaptionRelativePosition();
                for (int i = 0; i < flowChartWireItem.WireMapItem.Points.Count; i++)
                {
                    var appPoint = flowChartWireItem.WireMapItem.Points[i];
                    var line = flowChartWireItem.Lines[i];
                    appPoint.Left = (int)line.X2;
                    appPoint.Top = (int)line.Y2;
                }
            }
            else
                throw new ArgumentOutOfRangeException("flowChartItem");

            //Send
            this.Out(flowChartItem);
        }

    }
}
