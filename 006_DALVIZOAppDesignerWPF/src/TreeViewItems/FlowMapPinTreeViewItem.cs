/*
 * Tree view entry for a flow map pin that turns user actions into static events carrying the pin
 * item. A double click raises DoubleClicked. The first right-button press builds a context menu
 * with an unclickable header, an edit item and a remove item, and clicking those items raises
 * EditClicked and RemoveClicked. Because the events are static, one listener receives them from
 * every pin entry and tells the pins apart by the AppPinItem argument.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.WPF.Extensions;
using DALVIZO.AppDesigner.WPF.Helpers;
using DALVIZO.AppDesigner.WPF.Properties;

namespace DALVIZO.AppDesigner.WPF.TreeViewItems
{
    public class FlowMapPinTreeViewItem : PinItemTreeViewItemBase
    {
        public static event Action<AppPinItem> DoubleClicked;
        public static event Action<AppPinItem> EditClicked;
        public static event Action<AppPinItem> RemoveClicked;

        public FlowMapPinTreeViewItem(AppPinItem pinItem) : base(pinItem)
        {
            this.PreviewMouseDoubleClick += (object sender, MouseButtonEventArgs e) =>
            {
                // Marks the double click handled so that elements later on the event route do not
                // also act on it.
                e.Handled = true;
                DoubleClicked.Invoke(this.PinItem);
            };
            this.PreviewMouseRightButtonDown += (object sender, MouseButtonEventArgs e) =>
            {
                // The menu is built on the first right press and reused afterwards, so its items
                // are created only once per tree entry.
                if (this.ContextMenu == null)
                {
                    this.ContextMenu = new ContextMenu();
                    this.ContextMenu.Items.Add(this.GetHeaderMenuItem());
                    this.ContextMenu.Items.Add(new Separator());
                    this.ContextMenu.Items.Add(this.GetEditMenuItem());
                    this.ContextMenu.Items.Add(new Separator());
                    this.ContextMenu.Items.Add(this.GetRemoveMenuItem());
                }
            };
        }

        /// <summary>
        /// Title row showing the pin's text and icon; hit testing is off, so it cannot be clicked.
        /// </summary>
        private MenuItem GetHeaderMenuItem()
        {
            return new MenuItem()
            {
                FontWeight = FontWeights.ExtraBold,
                FontStyle = FontStyles.Italic,
                Header = this.PinItem.ToStepPinContextMenuString(),
                IsHitTestVisible = false,
                Icon = this.PinItem.ToPinIconImage()
            };
        }
        private MenuItem GetEditMenuItem()
        {
            MenuItem tMenuItem = new MenuItem()
            {
                Header = "Edit Properties",
                Icon = new System.Windows.Controls.Image()
                {
                    Source = Properties.Resources.EditIcon64x64.ToBitmapImage(),
                    Width = 16
                },
                ToolTip = "Note: Edit affects ALL related wires in ALL flows!"                
            };
            tMenuItem.Click += (sender, e) => EditClicked.Invoke(this.PinItem);
            return tMenuItem;
        }
        private MenuItem GetRemoveMenuItem()
        {
            MenuItem tMenuItem = new MenuItem()
            {
                Header = "Remove Pin",
                Icon = new System.Windows.Controls.Image()
                {
                    Source = Properties.Resources.RemoveIcon_64x64.ToBitmapImage(),
                    Width = 16
                }
            };
            tMenuItem.Click += (sender, e) => RemoveClicked.Invoke(this.PinItem);
            return tMenuItem;
        }
    }
}
