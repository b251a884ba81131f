/*
 * Draws a thin 2-pixel dark gray bar that divides groups of nodes in the step tree; its header is
 * a text block with transparent background and text, so only the item's own background shows.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DALVIZO.AppDesigner.WPF.TreeViewItems
{
	public class SeparatorTreeViewItem : TreeViewItem
	{
		#region Fields
		private static readonly Thickness _Margin = new Thickness(4, 2, 0, 2);
		#endregion

		#region (public) Constructor(s)
		public SeparatorTreeViewItem()
		{
			Background = Brushes.DarkGray;
			Height = 2;
			Margin = _Margin;
			Opacity = 0.8;

			var textBlock = new TextBlock
							{
								Background = Brushes.Transparent,
								Foreground = Brushes.Transparent,
								Height = 5,
								Text = "--------------------"
							};
			var test = textBlock;
			Header = textBlock;
			Header = test;
		}
		#endregion
	}
}
