/*
 * Shows a selected model item in the step map tree view and forwards it on Out unchanged. The item
 * is reduced to a flow map item: the item itself, a remark's or wire's parent, or a pin's owner.
 * SetItemIsSelected then expands and selects the top-level node of that item's parent step map
 * item. Beneath it, it selects the path node that shows the flow map item.
 */
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Interfaces;
using DALVIZO.AppDesigner.WPF.TreeViewItems;
using System;

namespace DALVIZO.AppDesigner.WPF.Setters
{
    public class SetStepMapItemIsSelected
    {
        public event Action<IItem> Out;

        public void In(IItem item)
        {
            if (item == null)
            {
                //Do nothing
            }
            else if (item is AppFlowMapItem)
                SetItemIsSelected((AppFlowMapItem)item);
            else if (item is AppFlowRemarkItem)
                SetItemIsSelected(((AppFlowRemarkItem)item).ParentFlowMapItem);
            else if (item is AppPinItem)
                SetItemIsSelected(((AppPinItem)item).Parent as AppFlowMapItem);
            else if (item is AppWireMapItem)
                SetItemIsSelected(((AppWireMapItem)item).Parent);
            Out(item);
        }

        /// <summary>
        /// A null target, such as a pin whose Parent is not an AppFlowMapItem, leaves the tree
        /// untouched.
        /// </summary>
        private static void SetItemIsSelected(AppFlowMapItem flowMapItemToSelect)
        {
            if (flowMapItemToSelect == null)
                return;
            var stepMapTreeView = MainWindow.Instance.StepMapTreeView;
            StepMapStepTreeViewItem stepMapStepTreeViewItemToSelect = null;
            // The typed foreach casts every top-level item, so each must be a
            // StepMapStepTreeViewItem. Only the first match is used.
            foreach (StepMapStepTreeViewItem stepMapStepTreeViewItem in stepMapTreeView.Items)
            {
                if (stepMapStepTreeViewItem.StepMapItem == flowMapItemToSelect.ParentStepMapItem)
                {
                    stepMapStepTreeViewItemToSelect = stepMapStepTreeViewItem;
                    stepMapStepTreeViewItemToSelect.IsExpanded = true;
                    stepMapStepTreeViewItemToSelect.IsSelected = true;
                    stepMapStepTreeViewItemToSelect.BringIntoView();
                    break;
                }
            }
            if (stepMapStepTreeViewItemToSelect != null)
            {
                // Only direct children are searched. If none shows the flow map item, the step
                // node stays selected.
                foreach (var child in stepMapStepTreeViewItemToSelect.Items)
                {
                    var flowMapPathTreeViewItem = child as StepMapPathTreeViewItem;
                    if (flowMapPathTreeViewItem != null && flowMapPathTreeViewItem.FlowMapItem == flowMapItemToSelect)
                    {
                        flowMapPathTreeViewItem.IsExpanded = true;
                        flowMapPathTreeViewItem.IsSelected = true;
                        flowMapPathTreeViewItem.BringIntoView();
                        break;
                    }
                }
            }
        }
    }
}
