using System.Collections.Generic;
using System.Windows.Controls;
using DALVIZO.AppDesigner.Contracts.DataTypes;

namespace DALVIZO.AppDesigner.WPF.FlowChartItems
{
    /// <summary>
    /// One drawn flow chart: the flow map item it shows, the grid the renderers fill, and the items
    /// drawn on that grid. Every item adds itself to its list when it is created, because the
    /// renderers discard the objects they create.
    /// </summary>
    public class FlowChart
    {
        /// <summary>
        /// Gets or sets the flow whose children, pins, remarks and wires are drawn.
        /// </summary>
        public AppFlowMapItem FlowMapItem { get; set; }

        /// <summary>
        /// Gets or sets the grid every item and handle of this chart is placed on, by margin.
        /// </summary>
        public Grid View { get; set; }

        /// <summary>
        /// Gets or sets the title's text block. The mouse handlers compare the source of a press
        /// with it, so a selection band may start on the title as on the empty chart.
        /// </summary>
        public TextBlock TitleItem { get; set; }

        public List<FlowChartStepItem> StepItems { get; private set; } = new List<FlowChartStepItem>();

        /// <summary>
        /// The flow's own input pins, where wires with an empty source step start.
        /// </summary>
        public List<FlowChartFlowPinItem> InputPinItems { get; private set; } = new List<FlowChartFlowPinItem>();

        /// <summary>
        /// The flow's own output pins, where wires with an empty target step end.
        /// </summary>
        public List<FlowChartFlowPinItem> OutputPinItems { get; private set; } = new List<FlowChartFlowPinItem>();

        public List<FlowChartFlowRemarkItem> FlowRemarkItems { get; private set; } = new List<FlowChartFlowRemarkItem>();

        public List<FlowChartWireItem> WireItems { get; private set; } = new List<FlowChartWireItem>();
    }
}
