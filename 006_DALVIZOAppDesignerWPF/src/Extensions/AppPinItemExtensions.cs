/*
 * Derives what the designer shows for a pin from an AppPinItem: letters, icons, tool tips,
 * captions, context-menu and key strings, and layout margins and center points built from LayoutEx
 * sizes. An empty KeyName marks a default pin, which is shown by a placeholder chosen from
 * Direction. Flow-pin key strings carry only "?" plus the pin's key, while step-pin key strings
 * are prefixed with item.Parent.KeyName. The direction switches in ToPinIconCaption,
 * ToPinIconImage, ToToolTipCaption and ToFlowChartCaption throw for any value other than In or
 * Out.
 */
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Enumerators;
using DALVIZO.AppDesigner.WPF.FlowChartItems;
using DALVIZO.AppDesigner.WPF.Helpers;
using DALVIZO.AppDesigner.WPF.Properties;
using System;
using System.Windows;
using System.Windows.Controls;

namespace DALVIZO.AppDesigner.WPF.Extensions
{
    internal static class AppPinItemExtensions
    {
        /// <summary>
        /// Centers the caption horizontally on the icon, places its top PinSize/2 +
        /// PinCaptionOffset below the icon center, and then adds the stored user offset. The center
        /// comes from the icon's current margin, not from the stored FlowPinPosition. ActualWidth
        /// is 0 before the caption has been laid out. Example: center (100, 50), caption width 40
        /// and stored offset (0, 0) give Left 80 and Top 50 + PinSize/2 + PinCaptionOffset.
        /// </summary>
        internal static Thickness ToFlowPinCaptionMargin(this AppPinItem item, FlowChartFlowPinItem flowPinItem)
        {
            Point centerPoint = AppPinItemExtensions.ToFlowPinCenterPoint(flowPinItem);
            Thickness result = new Thickness
            {
                Left = ((centerPoint.X - flowPinItem.CaptionTextBlock.ActualWidth / 2.0) + item.FlowPinCaptionPosition.Left),
                Top = ((centerPoint.Y + LayoutEx.PinSize / 2.0 + LayoutEx.PinCaptionOffset) + item.FlowPinCaptionPosition.Top)
            };

            // Clamped so a dragged caption can never get a negative margin; a stored offset that
            // pushes it further out has no effect beyond 0.
            if (result.Left < 0.0) result.Left = 0.0;
            if (result.Top < 0.0) result.Top = 0.0;

            return result;
        }

        internal static string ToPinIconCaption(this AppPinItem item)
        {
            switch (item.Direction)
            {
                case Directions.In:
                    return("I");

                case Directions.Out:
                    return("O");

                default:
                    throw(new ArgumentOutOfRangeException("item", "Only Directions.In or Directions.Out are possible!"));
            }
        }

        /// <summary>
        /// Builds a new 16-unit-wide Image on each call, converting the 64x64 resource icon through
        /// ToBitmapImage.
        /// </summary>
        internal static Image ToPinIconImage(this AppPinItem item)
        {
            switch (item.Direction)
            {
                case Directions.In:
                    return(new Image { Source = Resources.InputPinIcon64x64.ToBitmapImage(), Width = 16 });

                case Directions.Out:
                    return(new Image { Source = Resources.OutputPinIcon64x64.ToBitmapImage(), Width = 16 });

                default:
                    throw(new ArgumentOutOfRangeException("item", "Only Directions.In or Directions.Out are possible!"));
            }
        }

        /// <summary>
        /// KeyName is escaped by ToContextMenuString because WPF menu headers treat an underscore
        /// as an access-key marker. The default-pin placeholders are returned as they are.
        /// </summary>
        internal static string ToFlowPinContextMenuString(this AppPinItem item)
        {
            if (!string.IsNullOrEmpty(item.KeyName)) return(("?" + item.KeyName).ToContextMenuString());
            else if (item.Direction == Directions.In) return("{DefaultInputPin}");
            else return("{DefaultOutputPin}");
        }

        /// <summary>
        /// Every default flow pin yields the same empty key string.
        /// </summary>
        internal static string ToFlowPinKeyString(this AppPinItem item)
        {
            if (!string.IsNullOrEmpty(item.KeyName)) return(("?" + item.KeyName));
            else return(string.Empty);
        }

        /// <summary>
        /// Unlike the flow-pin version, the default placeholders are escaped here as well, because
        /// they are joined to the parent's KeyName, which may contain underscores.
        /// </summary>
        internal static string ToStepPinContextMenuString(this AppPinItem item)
        {
            if (!string.IsNullOrEmpty(item.KeyName)) return((item.Parent.KeyName + "?" + item.KeyName).ToContextMenuString());
            else if (item.Direction == Directions.In) return((item.Parent.KeyName + "?{DefaultInputPin}").ToContextMenuString());
            else return((item.Parent.KeyName + "?{DefaultOutputPin}").ToContextMenuString());
        }

        /// <summary>
        /// Example: parent "Load" with pin "File" gives "Load?File", and the default pin of that
        /// step gives just "Load".
        /// </summary>
        internal static string ToStepPinKeyString(this AppPinItem item)
        {
            if (!string.IsNullOrEmpty(item.KeyName)) return((item.Parent.KeyName + "?" + item.KeyName));
            else return(item.Parent.KeyName);
        }

        /// <summary>
        /// cornerOffset is StepCornerBase plus the stored offset. It is measured from the border's
        /// left for the top and bottom edges, and from its top for the left and right edges. It is
        /// capped at the edge length minus StepCornerBase so the pin stays clear of the far corner;
        /// there is no lower bound. Example: a border width of 150 caps cornerOffset on the top and
        /// bottom edges at 150 − StepCornerBase.
        /// </summary>
        internal static Thickness ToStepPinMargin(this AppPinItem item, FlowChartStepItem flowChartStepItem)
        {
            double cornerOffset = LayoutEx.StepCornerBase + item.StepPinPosition.Offset;

            switch (item.StepPinPosition.Edge)
            {
                case PinEdges.BottomEdge:
                    if (cornerOffset > flowChartStepItem.StepBorder.Width - LayoutEx.StepCornerBase) cornerOffset = flowChartStepItem.StepBorder.Width - LayoutEx.StepCornerBase;
                    return (new Thickness
                    {
                        Left = flowChartStepItem.StepBorder.Margin.Left + cornerOffset,
                        Top = flowChartStepItem.StepBorder.Margin.Top + flowChartStepItem.StepBorder.Height
                    });

                // Left and top pins are moved one PinSize outward so the icon sits outside the
                // border. Right and bottom pins start exactly at the border's far edge, which is
                // the position FlowChartStepPinItemExtensions tests with exact equality.
                case PinEdges.LeftEdge:
                    if (cornerOffset > flowChartStepItem.StepBorder.Height - LayoutEx.StepCornerBase) cornerOffset = flowChartStepItem.StepBorder.Height - LayoutEx.StepCornerBase;
                    return (new Thickness
                    {
                        Left = flowChartStepItem.StepBorder.Margin.Left - LayoutEx.PinSize,
                        Top = flowChartStepItem.StepBorder.Margin.Top + cornerOffset
                    });

                case PinEdges.TopEdge:
                    if (cornerOffset > flowChartStepItem.StepBorder.Width - LayoutEx.StepCornerBase) cornerOffset = flowChartStepItem.StepBorder.Width - LayoutEx.StepCornerBase;
                    return (new Thickness
                    {
                        Left = flowChartStepItem.StepBorder.Margin.Left + cornerOffset,
                        Top = flowChartStepItem.StepBorder.Margin.Top - LayoutEx.PinSize
                    });

                case PinEdges.RightEdge:
                    if (cornerOffset > flowChartStepItem.StepBorder.Height - LayoutEx.StepCornerBase) cornerOffset = flowChartStepItem.StepBorder.Height - LayoutEx.StepCornerBase;
                    return (new Thickness
                    {
                        Left = flowChartStepItem.StepBorder.Margin.Left + flowChartStepItem.StepBorder.Width,
                        Top = flowChartStepItem.StepBorder.Margin.Top + cornerOffset
                    });

                default:
                    throw(new NotSupportedException());
            }
        }

        internal static string ToToolTipCaption(this AppPinItem item)
        {
            switch (item.Direction)
            {
                case Directions.In:
                    if (string.IsNullOrEmpty(item.KeyName)) return("Default input pin");
                    else return(string.Format("Input pin with name '{0}'", item.KeyName));

                case Directions.Out:
                    if (string.IsNullOrEmpty(item.KeyName)) return("Default output pin");
                    else return(string.Format("Output pin with name '{0}'", item.KeyName));

                default:
                    throw(new NotSupportedException());
            }
        }

        /// <summary>
        /// Returns the bare KeyName without the "?" prefix used in the key strings.
        /// </summary>
        internal static string ToFlowChartCaption(this AppPinItem item)
        {
            if (!string.IsNullOrEmpty(item.KeyName)) return (item.KeyName);
            else
            {
                switch (item.Direction)
                {
                    case Directions.In:
                        return("{DefaultInputPin}");

                    case Directions.Out:
                        return("{DefaultOutputPin}");

                    default:
                        throw (new NotSupportedException());
                }
            }
        }

        /// <summary>
        /// Computed from the stored model position, whereas the overload below uses the icon's
        /// current margin; the two agree only while the icon sits at FlowPinPosition.
        /// </summary>
        internal static Point ToFlowPinCenterPoint(this AppPinItem item)
        {
            return (new Point
            {
                X = item.FlowPinPosition.Left + LayoutEx.PinSize / 2.0,
                Y = item.FlowPinPosition.Top + LayoutEx.PinSize / 2.0
            });
        }

        internal static Point ToFlowPinCenterPoint(this FlowChartFlowPinItem item)
        {
            return (new Point
            {
                X = item.IconBorder.Margin.Left + LayoutEx.PinSize / 2.0,
                Y = item.IconBorder.Margin.Top + LayoutEx.PinSize / 2.0
            });
        }
    }
}
