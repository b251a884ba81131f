/*
 * Base for tree nodes that show one AppPinItem. The constructor styles the icon badge as a rounded
 * dark gray box with bold white text. It fills the caption, badge text and badge tooltip from the
 * pin's extension-method captions. Derived nodes add their own mouse handling and menus.
 */
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.WPF.Extensions;
using System.Windows;
using System.Windows.Media;

namespace DALVIZO.AppDesigner.WPF.TreeViewItems
{
	public abstract class PinItemTreeViewItemBase : TreeViewItemBase
	{
		#region Properties
		public AppPinItem PinItem { get; private set; }
		#endregion

		#region Fields
		private static readonly CornerRadius _BorderCornerRadius = new CornerRadius(4);

		private static readonly Thickness _BorderThickness = new Thickness(0);
		#endregion

		#region (protected) Constructor(s)
		protected PinItemTreeViewItemBase(AppPinItem pinItem)
		{
			PinItem = pinItem;

			IconBorder.Background				= Brushes.DarkGray;
			IconBorder.BorderThickness			= _BorderThickness;
			IconBorder.CornerRadius				= _BorderCornerRadius;

			IconTextBlock.FontWeight			= FontWeights.Bold;
			IconTextBlock.Foreground			= Brushes.White;

			CaptionTextBlock.Text				= pinItem.ToFlowChartCaption();
			IconTextBlock.Text					= pinItem.ToPinIconCaption();
			IconBorder.ToolTip					= pinItem.ToToolTipCaption();
		}
		#endregion
	}
}
