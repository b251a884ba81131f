/*
 * Shows one flow-map item as a tree node whose children are built only on first expansion. A null
 * placeholder child makes the node expandable, and the Expanded handler replaces it with child
 * step nodes, attribute badges, separators and, if enabled, pin nodes. Each child step node is
 * another instance that gets the same show-code-steps and show-pins flags, so the whole subtree
 * follows the choice made for the top node. Double-click and the context menu's Edit and Remove
 * entries report the item through static events, so one subscriber handles every node.
 */
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.WPF.Helpers;
using DALVIZO.AppDesigner.WPF.Properties;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace DALVIZO.AppDesigner.WPF.TreeViewItems
{
	public class FlowMapStepTreeViewItem : StepTreeViewItemBase
	{
		#region Properties
		public AppFlowMapItem FlowMapItem { get; private set; }
		#endregion

		#region Fields
		/// <summary>
		/// Placeholder child, and also the value the Expanded handler compares the single item
		/// against to tell an unpopulated node from a populated one.
		/// </summary>
		private object _DummyNode = null;

		/// <summary>
		/// Passed unchanged to every child node created on expansion; when false, only children
		/// whose IsFlowStep is true are shown.
		/// </summary>
		private bool _ShowCodeSteps;
		private bool _ShowPins;
		#endregion

		#region (public) Constructor(s)
		public FlowMapStepTreeViewItem(
			AppFlowMapItem flowMapItem,
			bool showCodeSteps,
			bool showPins)
			: base(flowMapItem)
		{
			FlowMapItem = flowMapItem;

			_ShowCodeSteps = showCodeSteps;
			_ShowPins = showPins;

			// With CustomName "Load" and TypeName "Reader" the caption reads "Load (Reader)"; with
			// an empty or null custom name it is just "Reader".
			if (String.IsNullOrEmpty(flowMapItem.CustomName))
				CaptionTextBlock.Text = flowMapItem.TypeName;
			else
				CaptionTextBlock.Text = flowMapItem.CustomName + " (" + flowMapItem.TypeName + ")";

			Items.Add(_DummyNode);
			Expanded += (sender, e) =>
			{
				// True only before the first population; afterwards the dummy is gone, so later
				// expansions keep the existing children, and a node that produced no children
				// stays empty.
				if (Items.Count == 1 && Items[0] == _DummyNode)
				{
					// BeginInit/EndInit bracket the clear and all adds so they are applied as one
					// batch.
					BeginInit();
					Items.Clear();

					// Children are sorted by TypeName, and ToList takes a snapshot before any node
					// is added.
					foreach (var flowMapChild in FlowMapItem.Children.Values.OrderBy(i => i.TypeName).ToList())
					{
						if (flowMapChild.IsFlowStep || _ShowCodeSteps)
						{
							var treeViewItem = new FlowMapStepTreeViewItem(flowMapChild, _ShowCodeSteps, _ShowPins);
							Items.Add(treeViewItem);
						}
					}

					if (FlowMapItem.IsGlobalDefined)
						Items.Add(new AttributeTreeViewItem("G", "Global Definition", "Defined in section $App GlobalStepDefinitions"));

					if (FlowMapItem.IsSingleInstance)
						Items.Add(new AttributeTreeViewItem("1", "Single Instance", "Defined by flag SingleInstance"));

					if (FlowMapItem.IsPreparedInstance)
						Items.Add(new AttributeTreeViewItem("C", "Ctor Manually (PreparedInstance)", "No instances by AppBuilderBinder. You have to create and assign it manually"));

					if (FlowMapItem.Pattern != Contracts.Enumerators.Patterns.NoPattern)
						Items.Add(new AttributeTreeViewItem("A", FlowMapItem.Pattern.ToString() + " pattern", "No code necessary. Class is created by AppDesigner based on pattern"));

					// The separator closes the attribute block only when an attribute was the last
					// item added; a list of child step nodes alone gets no separator.
					if (Items.Count > 0 && Items[Items.Count - 1] is AttributeTreeViewItem)
					{
						Items.Add(new SeparatorTreeViewItem());
					}

					// Pins follow as inputs, then outputs, each sorted by KeyName; the separator
					// between the two groups appears only when there is at least one input.
					if (_ShowPins)
					{
						foreach (var pinItem in FlowMapItem.InputPins.Values.OrderBy(o => o.KeyName).ToList())
						{
							Items.Add(new FlowMapPinTreeViewItem(pinItem));
						}
						if (FlowMapItem.InputPins.Count > 0)
							Items.Add(new SeparatorTreeViewItem());

						foreach (var pinItem in FlowMapItem.OutputPins.Values.OrderBy(o => o.KeyName).ToList())
						{
							Items.Add(new FlowMapPinTreeViewItem(pinItem));
						}
					}

					EndInit();
				}
			};

			PreviewMouseDoubleClick += (sender, e) =>
				{
					// Preview events tunnel through ancestor tree items first, so IsOwnSource
					// filters out double-clicks aimed at nested nodes before DoubleClicked is
					// raised.
					if (IsOwnSource(e.OriginalSource))
						DoubleClicked(FlowMapItem);
				};
			PreviewMouseRightButtonDown += (sender, e) =>
			    {
					// The menu is built once, on the first right-button press, and reused
					// afterwards, so its captions reflect the item as it was at that moment.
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
			// The header puts TypeName first, e.g. "Reader (Load)", which is the reverse of the
			// tree caption; the icon is chosen as root flow, then flow step, then code step.
			var typeNameWithKeyCaption = default(string);
			if (String.IsNullOrEmpty(FlowMapItem.CustomName))
				typeNameWithKeyCaption = FlowMapItem.TypeName;
			else
				typeNameWithKeyCaption = string.Format(
					"{0} ({1})",
					FlowMapItem.TypeName,
					FlowMapItem.CustomName);

			var image = default(Image);
			if (FlowMapItem.IsRootFlow)
				image = new Image { Source = Properties.Resources.RootFlow64x64.ToBitmapImage(), Width = 16 };
			else if (FlowMapItem.IsFlowStep)
				image = new Image { Source = Properties.Resources.FlowStep64x64.ToBitmapImage(), Width = 16 };
			else
				image = new Image { Source = Properties.Resources.CodeStep64x64.ToBitmapImage(), Width = 16 };

			return new MenuItem
				   {
						FontWeight = FontWeights.ExtraBold,
						FontStyle = FontStyles.Italic,
						Header = typeNameWithKeyCaption,
					    IsHitTestVisible = false,
						Icon = image
				   };
		}
		private MenuItem GetEditMenuItem()
		{
			var editCaption = default(string);
			if (FlowMapItem.IsRootFlow)
				editCaption = "Edit Properties of Root Flow";
			else if (FlowMapItem.IsFlowStep)
				editCaption = "Edit Properties of Flow Step";
			else
				editCaption = "Edit Properties of Single Step";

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
