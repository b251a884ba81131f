/*
 * Shows a selected model item in the flow map tree view and forwards the item on Out, whether or
 * not a node was found. Each item is first reduced to a flow map item: a remark to its parent, a
 * pin to its owning flow map item, a wire to its parent. SelectRootTreeViewItem selects the
 * top-level node of the topmost ancestor. SelectChildTreeViewItem then walks down one level at a
 * time and expands each node on the path. A pin's node is selected last.
 */
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Interfaces;
using DALVIZO.AppDesigner.WPF.TreeViewItems;
using System;


namespace DALVIZO.AppDesigner.WPF.Setters
{
    public class SetFlowMapItemIsSelected
    {
        public event Action<IItem> Out;

        public void In(IItem item)
        {
            // A null item selects nothing but is still forwarded on Out.
            if (item == null)
            {
                //Do nothing!
            }
            else if (item is AppFlowMapItem)
            {
                var selectableItem = (AppFlowMapItem)item;
                var flowMapStepTreeViewItem = SelectRootTreeViewItem(selectableItem);
                // The walk down is skipped when the item is itself the root, because its node is
                // already selected.
                if (flowMapStepTreeViewItem != null && flowMapStepTreeViewItem.FlowMapItem != selectableItem)
                {
                    SelectChildTreeViewItem(flowMapStepTreeViewItem, selectableItem);
                }
            }
            else if (item is AppFlowRemarkItem)
            {
                var flowRemarkItem = (AppFlowRemarkItem)item;
                var rootFlowMapStepTreeViewItem = SelectRootTreeViewItem(flowRemarkItem.ParentFlowMapItem);
                if (rootFlowMapStepTreeViewItem != null && rootFlowMapStepTreeViewItem.FlowMapItem != flowRemarkItem.ParentFlowMapItem)
                {
                    SelectChildTreeViewItem(rootFlowMapStepTreeViewItem, flowRemarkItem.ParentFlowMapItem);
                }
            }
            else if (item is AppPinItem)
            {
                var pinItem = (AppPinItem)item;
                // A pin whose Parent is not an AppFlowMapItem selects nothing.
                var flowMapItem = pinItem.Parent as AppFlowMapItem;
                if (flowMapItem != null)
                {
                    var rootFlowMapStepTreeViewItem = SelectRootTreeViewItem(flowMapItem);
                    if (rootFlowMapStepTreeViewItem != null)
                    {
                        // When the pin's owner is the root itself, the pin's node is looked up
                        // directly under the root node.
                        if (rootFlowMapStepTreeViewItem.FlowMapItem == flowMapItem)
                            SelectPinTreeViewItem(rootFlowMapStepTreeViewItem, pinItem);
                        else
                        {
                            var flowMapStepTreeViewItem = SelectChildTreeViewItem(rootFlowMapStepTreeViewItem, flowMapItem);
                            if (flowMapStepTreeViewItem != null)
                                SelectPinTreeViewItem(flowMapStepTreeViewItem, pinItem);
                        }
                    }
                }
            }
            else if (item is AppWireMapItem)
            {
                var wireItem = (AppWireMapItem)item;
                var flowMapStepTreeViewItem = SelectRootTreeViewItem(wireItem.Parent);
                if (flowMapStepTreeViewItem != null && flowMapStepTreeViewItem.FlowMapItem != wireItem.Parent)
                {
                    SelectChildTreeViewItem(flowMapStepTreeViewItem, wireItem.Parent);
                }

            }
            Out(item);
        }

        /// <summary>
        /// Searches only the direct children of the step node. The first node showing the pin is
        /// selected and scrolled into view. Returns null when no child shows the pin.
        /// </summary>
        private static FlowMapPinTreeViewItem SelectPinTreeViewItem(FlowMapStepTreeViewItem flowMapStepTreeViewItem, AppPinItem pinItem)
        {
            FlowMapPinTreeViewItem tvi = null;
            foreach (var item in flowMapStepTreeViewItem.Items)
            {
                var pinTreeViewItem = item as FlowMapPinTreeViewItem;
                if (pinTreeViewItem != null && pinTreeViewItem.PinItem == pinItem)
                {
                    pinTreeViewItem.IsSelected = true;
                    pinTreeViewItem.BringIntoView();
                    tvi = pinTreeViewItem;
                    break;
                }
            }
            return tvi;
        }

        /// <summary>
        /// Descends one tree level per call. Example: for the chain Root &gt; A &gt; B, the call on
        /// Root's node climbs from B to A, whose parent is Root. It selects A's node and recurses,
        /// and the next call finds B under A. The node's item must be an ancestor of child. When no
        /// matching tree child exists, the node passed in is returned.
        /// </summary>
        private FlowMapStepTreeViewItem SelectChildTreeViewItem(FlowMapStepTreeViewItem flowMapStepTreeViewItem, AppFlowMapItem child)
        {
            FlowMapStepTreeViewItem tvi = null;
            if (flowMapStepTreeViewItem.FlowMapItem == child)
            {
                tvi = flowMapStepTreeViewItem;
            }
            else
            {
                var parentFlowMapItem = child;
                while (parentFlowMapItem.ParentFlowMapItem != flowMapStepTreeViewItem.FlowMapItem)
                    parentFlowMapItem = parentFlowMapItem.ParentFlowMapItem;
                foreach (var item in flowMapStepTreeViewItem.Items)
                {
                    var treeViewItem = item as FlowMapStepTreeViewItem;
                    if (treeViewItem != null && treeViewItem.FlowMapItem == parentFlowMapItem)
                    {
                        // Each node on the path is selected in turn. In the single-selection tree
                        // view, the deepest node, set last, stays selected.
                        treeViewItem.IsSelected = true;
                        treeViewItem.IsExpanded = true;
                        treeViewItem.BringIntoView();
                        tvi = SelectChildTreeViewItem(treeViewItem, child);
                        break;
                    }
                }
            }
            if (tvi == null)
                return flowMapStepTreeViewItem;
            return tvi;
        }

        /// <summary>
        /// Every top-level tree item must be a FlowMapStepTreeViewItem, because the cast throws
        /// otherwise. Returns null when no top-level node shows the root item.
        /// </summary>
        private static FlowMapStepTreeViewItem SelectRootTreeViewItem(AppFlowMapItem flowMapItem)
        {
            var parentFlowMapItem = GetRootFlowMapItem(flowMapItem);
            foreach (var item in MainWindow.Instance.FlowMapTreeView.Items)
            {
                var treeViewItem = (FlowMapStepTreeViewItem)item;
                if (treeViewItem.FlowMapItem == parentFlowMapItem)
                {
                    treeViewItem.IsSelected = true;
                    treeViewItem.IsExpanded = true;
                    treeViewItem.BringIntoView();
                    return treeViewItem;
                }
            }
            return null;
        }

        /// <summary>
        /// Follows ParentFlowMapItem links until one is null. An item with no parent is its own
        /// root.
        /// </summary>
        private static AppFlowMapItem GetRootFlowMapItem(AppFlowMapItem flowMapItem)
        {
            while (flowMapItem.ParentFlowMapItem != null)
            {
                flowMapItem = flowMapItem.ParentFlowMapItem;
            }
            return flowMapItem;
        }
    }
}
