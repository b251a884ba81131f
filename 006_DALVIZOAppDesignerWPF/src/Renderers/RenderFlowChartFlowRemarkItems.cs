/*
 * Creates one remark item on the flow chart for each remark in its flow map, in collection order,
 * and then passes the chart on through Out. An empty remark list still raises Out.
 */
using System;
using System.Windows;
using System.Windows.Controls;



namespace DALVIZO.AppDesigner.WPF.Renderers
{
    using DALVIZO.AppDesigner.Contracts.DataTypes;
    using WPF.FlowChartItems;

    public class RenderFlowChartFlowRemarkItems
    {
        #region methods

        public void In(FlowChart flowChart)
        {
            #region main function

            FlowChartFlowRemarkItem flowChartFlowRemarkItem;

            foreach (AppFlowRemarkItem appFlowRemarkItem in flowChart.FlowMapItem.FlowRemarks)
            {
                flowChartFlowRemarkItem = new FlowChartFlowRemarkItem(flowChart, appFlowRemarkItem);
            }

            this.Out(flowChart);

            #endregion
        }

        #endregion

        #region events

        public event Action<FlowChart> Out;

        #endregion
    }
}
