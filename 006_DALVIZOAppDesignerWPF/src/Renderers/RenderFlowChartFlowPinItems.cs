/*
 * Builds the flow chart's pin items. It reads the pin caption setting once and creates an item for
 * every input and output pin that has a flow pin position. Pins without a position are skipped. It
 * then hands the chart on through Out.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;



namespace DALVIZO.AppDesigner.WPF.Renderers
{
    using DALVIZO.AppDesigner.Contracts.DataTypes;
    using WPF;
    using WPF.FlowChartItems;

    public class RenderFlowChartFlowPinItems
    {
        #region methods

        public void In(FlowChart flowChart)
        {
            #region main function

            FlowChartFlowPinItem flowChartFlowPinItem;
            String flowChartFlowPinCaptions = AppDesignerConfig.Instance.GetValueAsString("FlowChartFlowPinCaptions");

            foreach (AppPinItem io in flowChart.FlowMapItem.InputPins.Values.Where(w => w.FlowPinPosition != null))
            {
                // The reference is replaced on each pass, so whatever the item does with the chart
                // happens in its constructor.
                flowChartFlowPinItem = new FlowChartFlowPinItem(flowChart, io, flowChartFlowPinCaptions);
            }

            foreach (AppPinItem io in flowChart.FlowMapItem.OutputPins.Values.Where(w => w.FlowPinPosition != null))
            {
                flowChartFlowPinItem = new FlowChartFlowPinItem(flowChart, io, flowChartFlowPinCaptions);
            }

            // Out is raised without a null check, so a handler must be attached before In runs.
            this.Out(flowChart);

            #endregion
        }

        #endregion

        #region events

        public event Action<FlowChart> Out;

        #endregion
    }
}
