/*
 * Sets up an empty flow chart view: it selects the flow chart tab and puts a new white Grid into
 * the chart border. If a flow map item is cached, the grid and that item go into a new FlowChart,
 * which is cached and sent through FlowChartOut; otherwise InvalidOut fires.
 */
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.WPF.FlowChartItems;
using System;
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using System.Windows.Media;
using System.Windows;
using System.Windows.Controls;

namespace DALVIZO.AppDesigner.WPF.Preparers
{
    public class PrepareNewFlowChart
    {
        public void In()
        {
            MainWindow.Instance.FlowChartTabItem.IsSelected = true;

            var tGrid = new Grid() { Background = Brushes.White, HorizontalAlignment = HorizontalAlignment.Stretch, Margin = new Thickness(0), VerticalAlignment = VerticalAlignment.Stretch };
            // The new grid replaces the border's previous view even when no flow map item is
            // cached and InvalidOut follows.
            MainWindow.Instance.FlowChartBorder.Child = tGrid;

            if (Cache<AppFlowMapItem>.Value != null)
            {
                Cache<FlowChart>.Value = new FlowChart() { FlowMapItem = Cache<AppFlowMapItem>.Value, View = tGrid };
                FlowChartOut.Invoke(Cache<FlowChart>.Value);
            }
            else InvalidOut.Invoke();
        }
        #region Events

        public event Action<FlowChart> FlowChartOut;
        public event Action InvalidOut;
        #endregion Events
    }
}
