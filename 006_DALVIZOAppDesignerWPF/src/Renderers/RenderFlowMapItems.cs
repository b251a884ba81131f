/*
 * Rebuilds the flow map tree view from a list of flow map items. The list is sorted by type name,
 * and the tree is cleared and refilled with one node per item using the pin and single-step
 * display settings. The original unsorted list is then passed on through Out. The rebuild time is
 * written to the debug output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;



namespace DALVIZO.AppDesigner.WPF.Renderers
{
    using System.Diagnostics;
    using DALVIZO.AppDesigner.Contracts.DataTypes;
    using WPF.TreeViewItems;

    public class RenderFlowMapItems
    {
        #region methods

        public void In(List<AppFlowMapItem> flowMapItems)
        {
            #region main function

            DateTime dt1 = DateTime.Now;

            //order by type name
            List<AppFlowMapItem> appFlowMapItems = flowMapItems.OrderBy(i => i.TypeName).ToList();
            Boolean flowMapPins = AppDesignerConfig.Instance.GetValueAsBoolean("FlowMapPins");
            Boolean flowMapSingleSteps = AppDesignerConfig.Instance.GetValueAsBoolean("FlowMapSingleSteps");

            TreeView treeView = MainWindow.Instance.FlowMapTreeView;
            // BeginInit and EndInit bracket the clear and refill so the tree view is updated as
            // one batch.
            treeView.BeginInit();
            treeView.Items.Clear();
            FlowMapStepTreeViewItem flowMapStepTreeViewItem;
            foreach (AppFlowMapItem appFlowMapItem in appFlowMapItems)
            {
                flowMapStepTreeViewItem = new FlowMapStepTreeViewItem(appFlowMapItem, flowMapSingleSteps, flowMapPins);
                treeView.Items.Add(flowMapStepTreeViewItem);
            }

            treeView.EndInit();

            Debug.WriteLine("PresentFlowMapItems Duration = {0:g}", DateTime.Now - dt1);

            this.Out(flowMapItems);

            #endregion
        }

        #endregion

        #region events

        public event Action<List<AppFlowMapItem>> Out;

        #endregion
    }
}
