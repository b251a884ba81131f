/*
 * Pin node for step maps that adds event reporting to the base styling. Double-clicking it, or
 * choosing Edit Properties or Remove Pin from its context menu, raises a static event. The menu
 * also shows a header that cannot be clicked. All instances share the same events, each passing
 * the node's PinItem, so one subscriber serves every pin node.
 */
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.WPF.Extensions;
using DALVIZO.AppDesigner.WPF.Helpers;
using DALVIZO.AppDesigner.WPF.Properties;
using System;
using System.Windows;
using System.Windows.Controls;

namespace DALVIZO.AppDesigner.WPF.TreeViewItems
{
	public class StepMapPinTreeViewItem : PinItemTreeViewItemBase
	{
		#region (public) Constructor(s)
		public StepMapPinTreeViewItem(AppPinItem pinItem)
			: base(pinItem)
		{
			PreviewMouseDoubleClick += (sender, e) =>
										{
											// Marking the double-click handled stops it from
											// routing further once DoubleClicked has been raised.
											e.Handled = true;
											DoubleClicked(PinItem);
										};
			PreviewMouseRightButtonDown += (sender, e) =>
				{
					// The menu is built only on the first right-button press and then kept; the
					// header text and icon come from the pin's extension methods at that moment.
					if (ContextMenu == null)
					{
						ContextMenu = new ContextMenu();
						ContextMenu.Items.Add(GetHeaderMenuItem());
						ContextMenu.Items.Add(new Separator());
						ContextMenu.Items.Add(GetEditMenuItem());
						ContextMenu.Items.Add(new Separator());
						ContextMenu.Items.Add(GetRemoveMenuItem());
					}
				};
		}
		#endregion

		#region DoubleClicked
		public static event Action<AppPinItem> DoubleClicked;
		#endregion

		#region EditClicked
		public static event Action<AppPinItem> EditClicked;
		#endregion

		#region RemoveClicked
		public static event Action<AppPinItem> RemoveClicked;
		#endregion


		#region (private) ~ContextMenu ~ GetHeaderMenuItem()
		private MenuItem GetHeaderMenuItem()
		{
			// IsHitTestVisible set to false turns the header into a title that cannot be clicked.
			return new MenuItem
						{
							FontWeight = FontWeights.ExtraBold,
							FontStyle = FontStyles.Italic,
							Header = PinItem.ToStepPinContextMenuString(),
							IsHitTestVisible = false,
							Icon = PinItem.ToPinIconImage()
						};
		}
		private MenuItem GetEditMenuItem()
		{
			// The tooltip warns that an edit applies to every related wire in every flow, not just
			// this node.
			var item = new MenuItem
						{
							Header = "Edit Properties",
							Icon = new Image {Source = Properties.Resources.EditIcon64x64.ToBitmapImage(), Width = 16},
							ToolTip = "Note: Edit affects ALL related wires in ALL flows!"
						};
			item.Click += (sender, e) => EditClicked(PinItem);
			return item;
		}
		private MenuItem GetRemoveMenuItem()
		{
			var item = new MenuItem
						{
							Header = "Remove Pin",
							Icon = new Image { Source = Properties.Resources.RemoveIcon_64x64.ToBitmapImage(), Width = 16 }
						};
			item.Click += (sender, e) => RemoveClicked(PinItem);
			return item;
		}
		#endregion
	}
}
