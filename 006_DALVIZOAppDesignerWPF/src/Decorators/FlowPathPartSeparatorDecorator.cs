/*
 * Holds one Image view, 16 units wide, whose source is the Arrow_Right resource converted by
 * ToBitmapImage; each instance creates its own Image.
 */
using System.Windows.Controls;
using DALVIZO.AppDesigner.WPF.Helpers;
using ResX = DALVIZO.AppDesigner.WPF.Properties.Resources;

namespace DALVIZO.AppDesigner.WPF.Decorators
{
    public class FlowPathPartSeparatorDecorator
    {
        /// <summary>
        /// Gets the view.
        /// </summary>
        public Image View { get; private set; } = new Image
        {
            Source = ResX.Arrow_Right.ToBitmapImage(),
            Width = 16
        };
    }
}
