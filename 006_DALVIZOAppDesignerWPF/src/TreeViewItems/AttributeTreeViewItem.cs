/*
 * Tree view entry for an attribute: the constructor styles the base class's icon border as a
 * transparent rounded outline, then fills in the icon text, caption and tooltip.
 */
using System.Windows;
using System.Windows.Media;

namespace DALVIZO.AppDesigner.WPF.TreeViewItems
{
    public class AttributeTreeViewItem : TreeViewItemBase
    {
        /// <summary>
        /// Static, so every instance reuses the same values.
        /// </summary>
        private static readonly Thickness _BorderThickness = new Thickness(2);
        private static readonly CornerRadius _CornerRadius = new CornerRadius(12);

        public AttributeTreeViewItem(string iconText, string caption, string toolTipText)
        {
            this.IconBorder.Background = Brushes.Transparent;
            this.IconBorder.BorderThickness = _BorderThickness;
            this.IconBorder.CornerRadius = _CornerRadius;

            this.IconTextBlock.Text = iconText;
            this.CaptionTextBlock.Text = caption;
            this.ToolTip = toolTipText;
        }
    }
}
