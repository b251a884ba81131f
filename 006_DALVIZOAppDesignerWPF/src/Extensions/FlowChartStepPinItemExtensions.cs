/*
 * For a pin attached to a step, works out which side of the step border it sits on. From that it
 * derives the caption's default place, the point where a wire attaches, and the edge-plus-offset
 * value stored in the model. Every method classifies the side the same way and in the same order:
 * left of the border, exactly at its right edge, above its top, exactly at its bottom, and
 * otherwise throwing. The right and bottom tests use exact double equality, so icons must sit
 * exactly where AppPinItemExtensions.ToStepPinMargin puts them. ToStepPinCaptionMargin and
 * ToStepPinCaptionRelativePosition are inverses around the default margin.
 */
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Enumerators;
using DALVIZO.AppDesigner.WPF.FlowChartItems;
using System;
using System.Windows;

namespace DALVIZO.AppDesigner.WPF.Extensions
{
    internal static class FlowChartStepPinItemExtensions
    {
        /// <summary>
        /// This is the gap in units between the pin icon and its caption.
        /// </summary>
        private static double _CaptionOffset = 5;

        /// <summary>
        /// The stored offset is the dragged margin minus the default margin, truncated to int.
        /// </summary>
        internal static AppRelativePosition ToStepPinCaptionRelativePosition(this FlowChartStepPinItem item)
        {
            var stepPinCaptionDefaultMargin = item.ToStepPinCaptionDefaultMargin();

            return (new AppRelativePosition
            {
                Left = (int)(item.CaptionTextBlock.Margin.Left - stepPinCaptionDefaultMargin.Left),
                Top = (int)(item.CaptionTextBlock.Margin.Top - stepPinCaptionDefaultMargin.Top)
            });
        }

        /// <summary>
        /// Left pins put the caption's right edge _CaptionOffset inside the icon's right edge, so
        /// the caption extends leftward. On left and right pins, inputs get the caption below the
        /// icon and outputs above it. A pin both left of and above the border counts as a left pin
        /// because that test comes first.
        /// </summary>
        internal static Thickness ToStepPinCaptionDefaultMargin(this FlowChartStepPinItem item)
        {
            Thickness margin = new Thickness();

            if (item.IconBorder.Margin.Left < item.ParentStepItem.StepBorder.Margin.Left)
            {
                margin.Left = item.IconBorder.Margin.Left + item.IconBorder.Width - _CaptionOffset - item.CaptionTextBlock.ActualWidth;

                switch (item.PinItem.Direction)
                {
                    case Directions.In:
                        margin.Top = item.IconBorder.Margin.Top + item.IconBorder.Height + _CaptionOffset;
                        break;

                    case Directions.Out:
                        margin.Top = item.IconBorder.Margin.Top - _CaptionOffset - item.CaptionTextBlock.ActualHeight;
                        break;

                    default:
                        throw(new NotSupportedException());
                }

            }

            else if (item.IconBorder.Margin.Left == item.ParentStepItem.StepBorder.Margin.Left + item.ParentStepItem.StepBorder.Width)
            {
                // Right pins start the caption _CaptionOffset right of the icon's left edge.
                margin.Left = item.IconBorder.Margin.Left + _CaptionOffset;
                switch (item.PinItem.Direction)
                {
                    case Directions.In:
                        margin.Top = item.IconBorder.Margin.Top + item.IconBorder.Height + _CaptionOffset;
                        break;

                    case Directions.Out:
                        margin.Top = item.IconBorder.Margin.Top - _CaptionOffset - item.CaptionTextBlock.ActualHeight;
                        break;

                    default:
                        throw(new NotSupportedException());
                }
            }

            else if (item.IconBorder.Margin.Top < item.ParentStepItem.StepBorder.Margin.Top)
            {
                // Top pins end the caption _CaptionOffset above the icon's bottom edge, using
                // Width as the icon height, so the icon is taken to be square. On top and bottom
                // pins, inputs get the caption right of the icon and outputs left of it.
                margin.Top = item.IconBorder.Margin.Top + item.IconBorder.Width - _CaptionOffset - item.CaptionTextBlock.ActualHeight;
                switch (item.PinItem.Direction)
                {
                    case Directions.In:
                        margin.Left = item.IconBorder.Margin.Left + item.IconBorder.Width + _CaptionOffset;
                        break;

                    case Directions.Out:
                        margin.Left = item.IconBorder.Margin.Left - _CaptionOffset - item.CaptionTextBlock.ActualWidth;
                        break;
                    default:
                        throw (new NotSupportedException());
                }
            }

            else if (item.IconBorder.Margin.Top == item.ParentStepItem.StepBorder.Margin.Top + item.ParentStepItem.StepBorder.Height)
            {
                // Bottom pins start the caption _CaptionOffset below the icon's top edge.
                margin.Top = item.IconBorder.Margin.Top + _CaptionOffset;
                switch (item.PinItem.Direction)
                {
                    case Directions.In:
                        margin.Left = item.IconBorder.Margin.Left + item.IconBorder.Width + _CaptionOffset;
                        break;

                    case Directions.Out:
                        margin.Left = item.IconBorder.Margin.Left - _CaptionOffset - item.CaptionTextBlock.ActualWidth;
                        break;

                    default:
                        throw(new NotSupportedException());
                }
            }

            else throw(new ArgumentOutOfRangeException("item", "FlowChartStepPinItemExtensions.ToStepPinCaptionDefaultMargin: This should be impossible!"));

            return(margin);
        }

        /// <summary>
        /// Example: a default margin of (200, 80) with a stored offset of (−10, 5) gives (190, 85).
        /// </summary>
        internal static Thickness ToStepPinCaptionMargin(this FlowChartStepPinItem item)
        {
            var margin = item.ToStepPinCaptionDefaultMargin();

            margin.Left += item.PinItem.StepPinCaptionPosition.Left;
            margin.Top += item.PinItem.StepPinCaptionPosition.Top;

            return(margin);
        }

        /// <summary>
        /// Returns the midpoint of the icon side facing away from the step, so the wire attaches on
        /// the outside of the pin.
        /// </summary>
        internal static Point ToStepPinWirePoint(this FlowChartStepPinItem item)
        {
            double halfWidth = item.IconBorder.Width / 2;
            double halfHeight = item.IconBorder.Height / 2;

            if (item.IconBorder.Margin.Left < item.ParentStepItem.StepBorder.Margin.Left)
            {
                return(new Point(item.IconBorder.Margin.Left, item.IconBorder.Margin.Top + halfHeight));
            }
            else if (item.IconBorder.Margin.Left == item.ParentStepItem.StepBorder.Margin.Left + item.ParentStepItem.StepBorder.Width)
            {
                return(new Point(item.IconBorder.Margin.Left + item.IconBorder.Width, item.IconBorder.Margin.Top + halfHeight));
            }
            else if (item.IconBorder.Margin.Top < item.ParentStepItem.StepBorder.Margin.Top)
            {
                return(new Point(item.IconBorder.Margin.Left +halfWidth, item.IconBorder.Margin.Top));
            }
            else if (item.IconBorder.Margin.Top == item.ParentStepItem.StepBorder.Margin.Top + item.ParentStepItem.StepBorder.Height)
            {
                return(new Point(item.IconBorder.Margin.Left + halfWidth, item.IconBorder.Margin.Top + item.IconBorder.Height));
            }
            else throw(new ArgumentOutOfRangeException("item", "FlowChartStepPinItemExtensions.ToStepPinWirePoint: This should be impossible!"));
        }

        /// <summary>
        /// Offset is the icon's distance from the border's top (left and right pins) or left (top
        /// and bottom pins), minus 10 and truncated. It reverses ToStepPinMargin, which adds
        /// StepCornerBase, only while StepCornerBase is 10.
        /// </summary>
        internal static AppEdgePosition ToStepPinEdgePosition(this FlowChartStepPinItem item)
        {
            if (item.IconBorder.Margin.Left < item.ParentStepItem.StepBorder.Margin.Left) return (new AppEdgePosition { Edge = PinEdges.LeftEdge, Offset = (int)(item.IconBorder.Margin.Top - item.ParentStepItem.StepBorder.Margin.Top - 10) });
            else if (item.IconBorder.Margin.Left == item.ParentStepItem.StepBorder.Margin.Left + item.ParentStepItem.StepBorder.Width) return (new AppEdgePosition { Edge = PinEdges.RightEdge, Offset = (int)(item.IconBorder.Margin.Top - item.ParentStepItem.StepBorder.Margin.Top - 10) });
            else if (item.IconBorder.Margin.Top < item.ParentStepItem.StepBorder.Margin.Top) return (new AppEdgePosition { Edge = PinEdges.TopEdge, Offset = (int)(item.IconBorder.Margin.Left - item.ParentStepItem.StepBorder.Margin.Left - 10) });
            else if (item.IconBorder.Margin.Top == item.ParentStepItem.StepBorder.Margin.Top + item.ParentStepItem.StepBorder.Height) return (new AppEdgePosition { Edge = PinEdges.BottomEdge, Offset = (int)(item.IconBorder.Margin.Left - item.ParentStepItem.StepBorder.Margin.Left - 10) });
            else throw(new ArgumentOutOfRangeException("item", "FlowChartStepPinItemExtensions.ToStepPinEdgePosition: This should be impossible!"));
        }
    }
}
