/*
 * Positions wire captions and names both ends of a wire. ToWireCaptionMargin and
 * ToWireCaptionRelativePosition are inverses around the midpoint of the wire's last line segment.
 * The first turns the stored CaptionPosition offset into a margin, and the second turns a dragged
 * margin back into an offset for storing. In the caption helpers, an empty StepKeyName stands for
 * the flow's own pin and an empty PinKeyName stands for a default pin.
 */
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.WPF.FlowChartItems;
using System.Linq;
using System.Windows;

namespace DALVIZO.AppDesigner.WPF.Extensions
{
    internal static class AppWireItemExtensions
    {
        internal static Thickness ToWireCaptionMargin(this FlowChartWireItem item)
        {
            // Enumerable.Last throws InvalidOperationException when Lines is empty, so the wire
            // must already have at least one segment.
            var line = item.Lines.Last();

            return (new Thickness
            {
                Left = ((line.X1 + line.X2) / 2) - item.CaptionTextBlock.ActualWidth / 2 + item.WireMapItem.CaptionPosition.Left,
                Top = ((line.Y1 + line.Y2) / 2) - item.CaptionTextBlock.ActualHeight / 2 + item.WireMapItem.CaptionPosition.Top
            });
        }

        internal static AppRelativePosition ToWireCaptionRelativePosition(this FlowChartWireItem item)
        {
            var line = item.Lines.Last();

            // The (int) cast truncates toward zero, so 12.7 becomes 12 and −3.5 becomes −3; a
            // margin-to-offset round trip can lose up to one unit.
            return (new AppRelativePosition
            {
                Left = (int)(item.CaptionTextBlock.Margin.Left - ((line.X1 + line.X2) / 2) + item.CaptionTextBlock.ActualWidth / 2),
                Top = (int)(item.CaptionTextBlock.Margin.Top - ((line.Y1 + line.Y2) / 2) + item.CaptionTextBlock.ActualHeight / 2)
            });
        }

        internal static string ToSourcePinCaption(this AppWireMapItem item)
        {
            // A source without a step is the flow's input pin, so its default is the input
            // placeholder; a source on a step is that step's output pin.
            if (string.IsNullOrEmpty(item.Source.StepKeyName))
            {
                if (string.IsNullOrEmpty(item.Source.PinKeyName)) return("{DefaultInputPin}");
                else return(item.Source.PinKeyName);
            }
            else
            {
                if (string.IsNullOrEmpty(item.Source.PinKeyName)) return("{DefaultOuputPin}");
                else return(item.Source.PinKeyName);
            }
        }

        internal static string ToSourceStepCaption(this AppWireMapItem item)
        {
                if (string.IsNullOrEmpty(item.Source.StepKeyName)) return("{FlowInputPin}");
                else return(item.Source.StepKeyName);
        }

        /// <summary>
        /// This mirrors the source case: a target without a step is the flow's output pin, and a
        /// target on a step is that step's input pin.
        /// </summary>
        internal static string ToTargetPinCaption(this AppWireMapItem item)
        {
            if (string.IsNullOrEmpty(item.Target.StepKeyName))
            {
                if (string.IsNullOrEmpty(item.Target.PinKeyName)) return("{DefaultOuputPin}");
                else return(item.Target.PinKeyName);
            }
            else
            {
                if (string.IsNullOrEmpty(item.Target.PinKeyName)) return("{DefaultInputPin}");
                else return(item.Target.PinKeyName);
            }
        }

        internal static string ToTargetStepCaption(this AppWireMapItem item)
        {
                if (string.IsNullOrEmpty(item.Target.StepKeyName)) return("{FlowOutputPin}");
                else return(item.Target.StepKeyName);
        }
    }
}
