/*
 * Creates the single title item for a flow chart from the chart itself, then passes the same chart
 * on through Out to the next stage.
 */
using System;
using System.Windows;
using System.Windows.Controls;



namespace DALVIZO.AppDesigner.WPF.Renderers
{
    using WPF.FlowChartItems;

    public class RenderFlowChartTitleItem
    {
        #region methods

        public void In(FlowChart flowChart)
        {
            #region main function

            FlowChartTitleItem flowChartTitleItem = new FlowChartTitleItem(flowChart);

            this.Out(flowChart);

            #endregion
        }

        #endregion

        #region events

        public event Action<FlowChart> Out;

        #endregion
    }
}
