/*
 * Holds the shared colours, brushes, thicknesses, corner radii and sizes used to draw designer
 * items such as selection highlights, flow remarks, pins, captions, wires and steps. These are
 * mutable static fields rather than constants, so changing one affects every element that reads it
 * afterwards.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DALVIZO.AppDesigner.Contracts.Enumerators;
using DALVIZO.AppDesigner.WPF.Extensions;

namespace DALVIZO.AppDesigner.WPF.Helpers
{
  internal static class LayoutEx
  {
    /// <summary>
    /// ColorConverter reads these strings as #AARRGGBB, so the first pair after # is the alpha
    /// channel and controls transparency.
    /// </summary>
    internal static Color SelectedBorderColor = (Color) ColorConverter.ConvertFromString("#A826A0DA");
    internal static Color SelectedBackgroundColor = (Color) ColorConverter.ConvertFromString("#1F26A0DA");

    internal static Color FlowRemarkBackgroundColor = Colors.Yellow;
    internal static Color FlowRemarkBorderColor = Colors.Yellow;
    internal static Brush FlowRemarkForeground = Brushes.Black;
    internal static Thickness FlowRemarkBorderThickness = new Thickness(1);
    internal static Thickness FlowRemarkPadding = new Thickness(4, 2, 4, 2);

    internal static double PinCaptionOffset = 5;
    internal static Brush PinBorderBackgound = Brushes.DarkGray;
    internal static CornerRadius FlowPinBorderCornerRadius = new CornerRadius(4);
    internal static Thickness PinIconBorderThickness = new Thickness(0);
    internal static double PinSize = 20;

    /// <summary>
    /// The step pin radii below are 0.4 of this base, which is 4 with a base of 10. They are
    /// computed once when the type initialises, so changing StepCornerBase later does not update
    /// them.
    /// </summary>
    internal static int StepCornerBase = 10;
    /// <summary>
    /// Each edge variant rounds only the two corners on its own side. CornerRadius takes the order
    /// TopLeft, TopRight, BottomRight, BottomLeft, so the left variant rounds top-left and
    /// bottom-left.
    /// </summary>
    internal static CornerRadius StepPinLeftEdgeCornerRadius = new CornerRadius(StepCornerBase * 0.4, 0, 0, StepCornerBase * 0.4);
    internal static CornerRadius StepPinTopEdgeCornerRadius = new CornerRadius(StepCornerBase * 0.4, StepCornerBase * 0.4, 0, 0);
    internal static CornerRadius StepPinRightEdgeCornerRadius = new CornerRadius(0, StepCornerBase * 0.4, StepCornerBase * 0.4, 0);
    internal static CornerRadius StepPinBottomEdgeCornerRadius = new CornerRadius(0, 0, StepCornerBase * 0.4, StepCornerBase * 0.4);

    internal static Brush CaptionBackground = Brushes.LightYellow;
    internal static Brush CaptionForeground = Brushes.Black;
    internal static Thickness CaptionPadding = new Thickness(3);

    internal static Brush WireStroke = Brushes.DarkCyan;
    internal static int WireTriangleWitdh = 9;

    internal static Brush SingleStepBackground = Brushes.LightBlue;
    internal static Brush FlowStepBackground = Brushes.Gold;

    internal static Brush StepBorderBrush = Brushes.Black;
    internal static Thickness CodeStepBorderThickness = new Thickness(0.5);
    internal static Thickness FlowStepBorderThickness = new Thickness(2);
    internal static Thickness StepTextBoxPadding = new Thickness (1);
    internal static Brush StepForeground = Brushes.Black;
    internal static CornerRadius StepCornerRadius = new CornerRadius(4);
    internal static double FlowChartItemMoveDecoratorSize = 10;
  }
}
