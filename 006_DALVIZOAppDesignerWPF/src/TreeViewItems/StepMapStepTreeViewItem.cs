/*
 * Builds the tree node for one AppStepMapItem and adds it to the given TreeView. The caption is
 * set at once, but children and the context menu wait for first use. A null placeholder child
 * makes the node expandable, and the first expansion replaces it with path, attribute and pin
 * nodes. The first right click builds the menu, which is then kept. User actions leave through
 * static events, so one subscriber receives them for every node, with the step item as argument.
 */
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.WPF.Helpers;
using DALVIZO.AppDesigner.WPF.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace DALVIZO.AppDesigner.WPF.TreeViewItems
{
#region *** Business-Logic ***

    public class StepMapStepTreeViewItem : StepTreeViewItemBase
    {

    #region *** Variables and Properties ***

        /// <summary>
        /// Kapselt eine Instanz der <see cref="AppStepMapItem"/> Klasse
        /// </summary>
        public AppStepMapItem StepMapItem { get; private set; }

    #endregion

    #region *** Construction and Destruction ***

        /// <summary>
        /// Placeholder child. Because it is null, the Expanded handler recognises it by comparing
        /// Items[0] with this field, and only then builds the real children.
        /// </summary>
        private object _DummyNode = null;
        private bool _ShowPins;
        public StepMapStepTreeViewItem(TreeView parent, AppStepMapItem stepMapItem, bool showPins) : base (stepMapItem)
        {
            // Übernehmen
            StepMapItem = stepMapItem;
            _ShowPins = showPins;

            // Titel
            string headerText = StepMapItem.TypeName;
            // Example: TypeName Foo, globally defined with CustomName Bar and three flow maps,
            // gives "Foo (Bar) (3)". The count is appended whenever it is not exactly 1, so zero
            // flow maps shows "(0)".
            if (StepMapItem.IsGlobalDefined == true && string.IsNullOrEmpty(StepMapItem.CustomName) == false) 
                headerText += " (" + StepMapItem.CustomName + ")";
            if (stepMapItem.FlowMapItems.Count != 1)
                headerText += " (" + stepMapItem.FlowMapItems.Count.ToString() + ")";
            CaptionTextBlock.Text = headerText;

            // DoubleClick bzw. Enter
            MouseDoubleClick += (sender, e) => { if (IsOwnSource(e.OriginalSource)) DoubleClicked.Invoke(StepMapItem); };

            // Child-Nodes
            Items.Add(_DummyNode);
            // Expanded is a routed event, so it also arrives here when a child node is expanded.
            // The placeholder check makes the body run only on this node's first expansion.
            Expanded += (sender, e) =>
            {
                if ((Items.Count == 1) && (Items[0] == _DummyNode))
                {
                    BeginInit();
                    Items.Clear();
  
                    // Alle FlowMaps durchlaufen und jeden Pfad eindeutig auflisten
                    List<StepMapPathTreeViewItem> items = new List<StepMapPathTreeViewItem>();
                    // One path node per flow map. Several flow maps can give the same caption, so
                    // the next loop keeps the first node for each caption and sorts by caption:
                    // captions B, A, B become A, B.
                    foreach (AppFlowMapItem fm in StepMapItem.FlowMapItems)
                    {
                        items.Add(new StepMapPathTreeViewItem(fm));
                 }
                    foreach (StepMapPathTreeViewItem item in items
                                                                .GroupBy(a => a.Caption)
                                                                .Select(g => g.First())
                                                                .OrderBy(o => o.Caption))
                    {
                        Items.Add(item);
                    }
                    // The path block always ends with a separator, even when there are no flow
                    // maps.
                    Items.Add(new SeparatorTreeViewItem());

                    // Attribute
                    if (StepMapItem.IsGlobalDefined == true) 
                        Items.Add(new AttributeTreeViewItem("G", "Global Definition", "Defined in section $App GlobalStepDefinitions"));
                    if (StepMapItem.IsSingleInstance == true) 
                        Items.Add(new AttributeTreeViewItem("1", "Single Instance", "Defined by flag SingleInstance"));
                    if (StepMapItem.IsPreparedInstance == true) 
                        Items.Add(new AttributeTreeViewItem("C", "Ctor Manually (PreparedInstance)", "No instances by AppBuilderBinder. You have to create and assign it manually"));
                    // Each set flag adds one attribute badge. The pattern badge appears for any
                    // Pattern other than NoPattern.
                    if (StepMapItem.Pattern != Contracts.Enumerators.Patterns.NoPattern)
                        Items.Add(new AttributeTreeViewItem("A", StepMapItem.Pattern.ToString() + " pattern", "No code necessary. Class is created by AppDesigner based on pattern"));
                    // A second separator is added only if the last child is an attribute node,
                    // that is, if at least one badge was added. With no badges, the path separator
                    // stays last, so two separators never follow each other here.
                    if ((this.Items[this.Items.Count - 1] as AttributeTreeViewItem) != null) 
                        Items.Add(new SeparatorTreeViewItem());

                    // Input und Output Pins
                    if (_ShowPins == true)
                    {
                        // Input pins come first, then output pins, each sorted by KeyName. The
                        // separator between them appears only when there is at least one input
                        // pin.
                        foreach (var pin in StepMapItem.InputPins.Values.OrderBy(o => o.KeyName).ToList()) Items.Add(new StepMapPinTreeViewItem(pin));
                        if (StepMapItem.InputPins.Count != 0) Items.Add(new SeparatorTreeViewItem());
                        foreach (var pin in StepMapItem.OutputPins.Values.OrderBy(o => o.KeyName).ToList()) Items.Add(new StepMapPinTreeViewItem(pin));
                    }

                    EndInit();
                }
            };

            // Kontextmenü
            PreviewMouseRightButtonDown += (sender, e) =>
            {
                // Bereits initilisiert?
                if (ContextMenu == null)
                {
                    // Kontextmenü
                    ContextMenu = new ContextMenu();
                    // The menu is created once and kept in ContextMenu, so later right clicks
                    // reuse it. The header entry cannot be hit-tested and serves as a title.
                    ContextMenu.Items.Add(GetHeaderMenuItem());
                    ContextMenu.Items.Add(new Separator());
                    ContextMenu.Items.Add(GetEditMenuItem());
                    ContextMenu.Items.Add(new Separator());
                    // Removing unused pins is offered only for code steps, that is, items that are
                    // neither root flow nor flow step.
                    if (StepMapItem.IsRootFlow == false && StepMapItem.IsFlowStep == false)
                    {
                        ContextMenu.Items.Add(GetRemoveUnusedPinsMenuItem());
                        ContextMenu.Items.Add(new Separator());
                    }
                    ContextMenu.Items.Add(GetRemoveMenuItem());
                }
            };

            // Registrieren
            parent.Items.Add(this);
        }

    #endregion

    #region *** Events ***

        /// <summary>
        /// Befehl: Doppelklick auf <see cref="AppStepMapItem"/>
        /// </summary>
        public static event Action<AppStepMapItem> DoubleClicked;
        /// <summary>
        /// Static, like DoubleClicked: shared by every instance and raised with the StepMapItem of
        /// the node whose menu entry was clicked.
        /// </summary>
        public static event Action<AppStepMapItem> EditClicked;
        public static event Action<AppStepMapItem> RemoveUnusedPinsClicked;
        public static event Action<AppStepMapItem> RemoveClicked;

    #endregion

    #region *** Layout- und View-Funktionen ***

        private MenuItem GetHeaderMenuItem()
        {
            // Icon
            Image icon;
            // Root flow is checked before flow step, so an item with both flags gets the root flow
            // icon, and any other item gets the code step icon. The edit and remove entries choose
            // their texts in the same order.
            if (StepMapItem.IsRootFlow == true) icon = new Image() { Source = Properties.Resources.RootFlow64x64.ToBitmapImage(), Width = 16 };
            else if (StepMapItem.IsFlowStep == true) icon = new Image() { Source = Properties.Resources.FlowStep64x64.ToBitmapImage(), Width = 16 };
            else  icon = new Image() { Source = Properties.Resources.CodeStep64x64.ToBitmapImage(), Width = 16 };

            return new MenuItem()
            {
                FontWeight = FontWeights.ExtraBold,
                FontStyle = FontStyles.Italic,
                Header = StepMapItem.TypeName,
                IsHitTestVisible = false,
                Icon = icon
            };
        }
        private MenuItem GetEditMenuItem()
        {
            // Header
            string header;
            if (StepMapItem.IsRootFlow == true) header = "Edit Properties of Root Flow";
            else if (StepMapItem.IsFlowStep == true) header = "Edit Properties of Flow Step";
            else    header = "Edit Properties of Single Step";

            // MenuItem
            MenuItem mi = new MenuItem()
            {
                Header = header,
                Icon = new Image() { Source = Properties.Resources.EditIcon64x64.ToBitmapImage(), Width = 16 }
            };
            // The handler captures this node's StepMapItem, so subscribers of the static event
            // know which step to edit.
            mi.Click += (sender, e) => EditClicked.Invoke(StepMapItem);

            return mi;
        }
        private MenuItem GetRemoveUnusedPinsMenuItem()
        {
            MenuItem mi = new MenuItem()
            {
                Header = "Remove unused Pins",
                Icon = new Image() { Source = Properties.Resources.Clear64x64.ToBitmapImage(), Width = 16 }
            };
            mi.Click += (sender, e) => RemoveUnusedPinsClicked.Invoke(StepMapItem);

            return mi;
        }
        private MenuItem GetRemoveMenuItem()
        {
            // Header
            string header;
            if (StepMapItem.IsRootFlow == true) header = "Remove Root Flow";
            else if (StepMapItem.IsFlowStep == true) header = "Remove Flow Step";
            else header = "Remove Code Step";

            // MenuItem
            MenuItem mi = new MenuItem()
            {
                Header = header,
                Icon = new Image() { Source = Properties.Resources.RemoveIcon_64x64.ToBitmapImage(), Width = 16 }
            };
            mi.Click += (sender, e) => RemoveClicked.Invoke(StepMapItem);

            return mi;
        }

    #endregion
    }

#endregion

}
