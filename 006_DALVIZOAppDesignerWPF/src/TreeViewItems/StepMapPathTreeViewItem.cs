/*
 * Shows a flow-map item as its dotted key path from the root, marked with a "P" badge, and offers
 * the same double-click, edit and remove actions as the step nodes. The caption is computed once
 * in the constructor by walking parent links, and the Caption property exposes it to callers.
 * Actions are reported through static events that all instances share, each passing the node's
 * FlowMapItem.
 */
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.WPF.Helpers;
using DALVIZO.AppDesigner.WPF.Properties;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DALVIZO.AppDesigner.WPF.TreeViewItems
{
	public class StepMapPathTreeViewItem : TreeViewItemBase
	{
		#region Properties
        public AppFlowMapItem FlowMapItem { get; private set; }
		/// <summary>
		/// Read-only view of the path text built in the constructor.
		/// </summary>
		public string Caption { get { return CaptionTextBlock.Text; } }
		#endregion

		#region (public) Constructor(s)
		public StepMapPathTreeViewItem(AppFlowMapItem flowMapItem)
        {
			FlowMapItem = flowMapItem;
            
            var items = new List<string>();
			// Walks from the item up through ParentFlowMapItem until null, inserting each KeyName
			// at the front so the root comes first; for root App, child Main and grandchild Load,
			// the caption is "App.Main.Load".
			for (var item = flowMapItem; item != null; item = item.ParentFlowMapItem)
			{
                items.Insert(0, item.KeyName);
			}
            
            CaptionTextBlock.Text = String.Join(".", items);
            IconBorder.Background = Brushes.DarkGray;
            IconTextBlock.Text = "P";
            
			ToolTip = "Path in flows: " + CaptionTextBlock.Text;

			PreviewMouseDoubleClick += (sender, e) =>
			                           {
										   // There is no source check here, so any double-click
										   // reaching this node raises DoubleClicked; marking the
										   // event handled stops it from routing further.
										   e.Handled = true;
										   DoubleClicked(FlowMapItem);
			                           };
			PreviewMouseRightButtonDown += (sender, e) =>
				{
					// The menu is built lazily on the first right-button press and then cached, so
					// its captions reflect the item's flags at that moment.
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
		public static event Action<AppFlowMapItem> DoubleClicked;
		#endregion

		#region EditClicked
		public static event Action<AppFlowMapItem> EditClicked;
		#endregion

		#region RemoveClicked
		public static event Action<AppFlowMapItem> RemoveClicked;
		#endregion


		#region (private) ~ContextMenu ~ GetHeaderMenuItem()
		private MenuItem GetHeaderMenuItem()
		{
			// The caption is TypeName with CustomName appended in parentheses when present, e.g.
			// "Reader (Load)"; the icon is chosen as root flow, then flow step, then code step.
			var typeNameWithKeyCaption = FlowMapItem.TypeName;
			if (!String.IsNullOrEmpty(FlowMapItem.CustomName))
				typeNameWithKeyCaption += String.Format(" ({0})", FlowMapItem.CustomName);

			var icon = default(Image);
			if (FlowMapItem.IsRootFlow)
				icon = new Image { Source = Properties.Resources.RootFlow64x64.ToBitmapImage(), Width = 16 };
			else if (FlowMapItem.IsFlowStep)
				icon = new Image { Source = Properties.Resources.FlowStep64x64.ToBitmapImage(), Width = 16 };
			else
				icon = new Image { Source = Properties.Resources.CodeStep64x64.ToBitmapImage(), Width = 16 };

			return new MenuItem
					{
						FontWeight = FontWeights.ExtraBold,
						FontStyle = FontStyles.Italic,
						IsHitTestVisible = false,
						Header = typeNameWithKeyCaption,
						Icon = icon
					};
		}
		/// <summary>
		/// The caption is picked in the same root flow, flow step, code step order, and clicking
		/// the entry raises EditClicked with the node's item.
		/// </summary>
		private MenuItem GetEditMenuItem()
		{
			var editCaption = default(string);
			if (FlowMapItem.IsRootFlow)
				editCaption = "Edit Properties of Root Flow";
			else if (FlowMapItem.IsFlowStep)
				editCaption = "Edit Properties of Flow Step";
			else
				editCaption = "Edit Properties of Code Step";

			var item = new MenuItem
					   {
							Header = editCaption,
							Icon = new Image {Source = Properties.Resources.EditIcon64x64.ToBitmapImage(), Width = 16}
					   };
			item.Click += (sender, e) => EditClicked(FlowMapItem);
			return item;
		}
		private MenuItem GetRemoveMenuItem()
		{
			var removeCaption = default(string);
			if (FlowMapItem.IsRootFlow)
				removeCaption = "Remove Root Flow";
			else if (FlowMapItem.IsFlowStep)
				removeCaption = "Remove Flow Step";
			else
				removeCaption = "Remove Code Step";

			var item = new MenuItem
					   {
							Header = removeCaption,
							Icon = new Image { Source = Properties.Resources.RemoveIcon_64x64.ToBitmapImage(), Width = 16 }
					   };
			item.Click += (sender, e) => RemoveClicked(FlowMapItem);
			return item;
		}
		#endregion
	}
}
