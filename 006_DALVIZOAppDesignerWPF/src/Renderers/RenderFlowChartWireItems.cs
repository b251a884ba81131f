/*
 * Creates one wire item on the flow chart for each wire in its flow map, in collection order with
 * no filtering, then passes the chart on through Out.
 */
using System;
using System.Windows;
using System.Windows.Controls;



namespace DALVIZO.AppDesigner.WPF.Renderers
{
    using DALVIZO.AppDesigner.Contracts.DataTypes;
    using WPF.FlowChartItems;

    public class RenderFlowChartWireItems
    {
        #region methods

        public void In(FlowChart flowChart)
        {
            #region main function

            FlowChartWireItem flowChartWireItem;

            foreach (AppWireMapItem appWireMapItem in flowChart.FlowMapItem.WireItems)
            {
                flowChartWireItem = new FlowChartWireItem(flowChart, appWireMapItem);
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
