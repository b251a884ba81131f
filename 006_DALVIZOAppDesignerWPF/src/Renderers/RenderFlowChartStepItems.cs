/*
 * Adds a step item to the flow chart for each child of its flow map and then hands the chart on
 * through Out. The step pin caption setting is read once before the loop and passed to every item.
 */
using System;
using System.Windows;
using System.Windows.Controls;



namespace DALVIZO.AppDesigner.WPF.Renderers
{
    using DALVIZO.AppDesigner.Contracts.DataTypes;
    using WPF.FlowChartItems;

    public class RenderFlowChartStepItems
    {
        #region methods

        public void In(FlowChart flowChart)
        {
            #region main function

            FlowChartStepItem flowChartStepItem;
            // Read once so that every step in this pass uses the same caption mode.
            String flowChartStepPinCaptions = AppDesignerConfig.Instance.GetValueAsString("FlowChartStepPinCaptions");
            foreach (AppFlowMapItem appFlowMapItem in flowChart.FlowMapItem.Children.Values)
            {
                flowChartStepItem = new FlowChartStepItem(flowChart, appFlowMapItem, flowChartStepPinCaptions);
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
