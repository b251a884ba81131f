/*
 * Rebuilds the breadcrumb bar of flow path buttons for a flow map item, then forwards that item
 * through Out. A null item only clears the bar.
 */
using DALVIZO.AppDesigner.Contracts.DataTypes;
using System;
using System.Windows.Controls;
using DALVIZO.AppDesigner.WPF.Decorators;
using DALVIZO.AppDesigner.WPF.EventHandler;

namespace DALVIZO.AppDesigner.WPF.Presenters
{
    public class PresentNavigationBar
    {
        public void In(AppFlowMapItem flowMapItem)
        {
            var tStackPanel = MainWindow.Instance.FlowPathStackPanel;
            tStackPanel.Children.Clear();

            if (flowMapItem != null)
            {
                AppFlowMapItem tFlowMapItem;

                // A flow step appears in its own path; any other item starts the path at its
                // parent.
                if (flowMapItem.IsFlowStep) tFlowMapItem = flowMapItem;
                else tFlowMapItem = flowMapItem.ParentFlowMapItem;

                while (tFlowMapItem != null)
                {
                    // The walk goes upward and inserts at index 0, so the root ends up first. A
                    // separator goes in front before every part except the first one inserted.
                    // Example: B under A under root reads root, separator, A, separator, B.
                    if (tStackPanel.Children.Count > 0) tStackPanel.Children.Insert(0, new FlowPathPartSeparatorDecorator().View);

                    var tFlowPathPartDecorator = new FlowPathPartDecorator(tFlowMapItem, tFlowMapItem);
                    tStackPanel.Children.Insert(0, tFlowPathPartDecorator.View);

                    tFlowPathPartDecorator.View.Click += HandleFlowPathButtonClickEvent.Instance.ClickEvent;

                    tFlowMapItem = tFlowMapItem.ParentFlowMapItem;
                }
            }

            Out.Invoke(flowMapItem);
        }
        #region Events

        public event Action<AppFlowMapItem> Out;
        #endregion Events
    }
}
