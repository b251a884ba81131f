/*
 * Moves a margin 20 units left and up for the step icon stack panel; Right and Bottom are reset to
 * 0.
 */
using System.Windows;

namespace DALVIZO.AppDesigner.WPF.Extensions
{
    internal static class ThicknessExtensions
    {
        public static Thickness ToStepIconStackPanelMargin(this Thickness margin)
        {
            return (new Thickness { Left = margin.Left - 20, Top = margin.Top - 20 });
        }
    }
}
