/*
 * Renders a flow chart as a fixed chain. TriggerIn starts _PrepareNewFlowChart, and the chart it
 * sends passes through the title, remark, step, flow pin and wire renderers in that order. It then
 * reaches SwitchRenderGridLines, which either routes it to the grid line renderer or skips that
 * step. Both switch branches end at _ConvertAnythingToTrigger1, so TriggerOut follows the
 * rendering on either branch. If _PrepareNewFlowChart raises InvalidOut instead, TriggerOut fires
 * at once and no renderer runs.
 */
using System;
using DALVIZO.AppBuilder;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.WPF.FlowChartItems;
using DALVIZO.AppDesigner.Core.Patterns;
using DALVIZO.AppDesigner.WPF.Preparers;
using DALVIZO.AppDesigner.WPF.Renderers;

namespace DALVIZO.AppDesigner
{
    // flow: RenderFlowChartFlow
    public partial class RenderFlowChartFlow 
    {
        PrepareNewFlowChart _PrepareNewFlowChart = null;
        RenderFlowChartTitleItem _RenderFlowChartTitleItem = null;
        RenderFlowChartFlowRemarkItems _RenderFlowChartFlowRemarkItems = null;
        RenderFlowChartStepItems _RenderFlowChartStepItems = null;
        RenderFlowChartFlowPinItems _RenderFlowChartFlowPinItems = null;
        RenderFlowChartWireItems _RenderFlowChartWireItems = null;
        RenderFlowChartGridLines _RenderFlowChartGridLines = null;
        public ConvertToTrigger< FlowChart > _ConvertAnythingToTrigger1 = null;
        public SwitchRenderGridLines _SwitchRenderGridLines = null;
        // flow: RenderFlowChartFlow
        public RenderFlowChartFlow()
        {
        }
        public void BuildInstances(AppBuilder appBuilder)
        {
            _PrepareNewFlowChart = new PrepareNewFlowChart();
            _RenderFlowChartTitleItem = new RenderFlowChartTitleItem();
            _RenderFlowChartFlowRemarkItems = new RenderFlowChartFlowRemarkItems();
            _RenderFlowChartStepItems = new RenderFlowChartStepItems();
            _RenderFlowChartFlowPinItems = new RenderFlowChartFlowPinItems();
            _RenderFlowChartWireItems = new RenderFlowChartWireItems();
            _RenderFlowChartGridLines = new RenderFlowChartGridLines();
            _ConvertAnythingToTrigger1 = new ConvertToTrigger< FlowChart >();
            _SwitchRenderGridLines = new SwitchRenderGridLines();
        }
        public void BuildFlows()
        {
            // flow: RenderFlowChartFlow
            // connect pins
            _PrepareNewFlowChart.InvalidOut += ()=>TriggerOut();
            _PrepareNewFlowChart.FlowChartOut += _RenderFlowChartTitleItem.In;
            _ConvertAnythingToTrigger1.DefaultOutputPin += ()=>TriggerOut();
            _RenderFlowChartTitleItem.Out += _RenderFlowChartFlowRemarkItems.In;
            _RenderFlowChartFlowRemarkItems.Out += _RenderFlowChartStepItems.In;
            _RenderFlowChartStepItems.Out += _RenderFlowChartFlowPinItems.In;
            _RenderFlowChartFlowPinItems.Out += _RenderFlowChartWireItems.In;
            // The wire renderer's output goes to the switch rather than straight to the grid
            // renderer, which is what makes grid lines optional.
            _RenderFlowChartWireItems.Out += _SwitchRenderGridLines.DoSwitchInputPin;
            _SwitchRenderGridLines.TrueOutputPin += _RenderFlowChartGridLines.In;
            _RenderFlowChartGridLines.Out += _ConvertAnythingToTrigger1.DefaultInputPin;
            // The False branch bypasses _RenderFlowChartGridLines and reaches the same trigger
            // converter.
            _SwitchRenderGridLines.FalseOutputPin += _ConvertAnythingToTrigger1.DefaultInputPin;
        }
        public void Configure(object value)
        {
        }
        public void Initialize(object value)
        {
        }
        // the input trigger-pin
        public void TriggerIn()
        {
            // The chain starts with no argument, so the chart comes from _PrepareNewFlowChart
            // itself.
            _PrepareNewFlowChart.In();
        }
        // the output trigger-pin
        public event Action TriggerOut; void RaiseTriggerOut(){ TriggerOut(); } // FlowPin OUT!
        void RaiseTriggerOutAgain(){ TriggerOut(); }
        
        /// <summary>
        /// The switch is built with the key "ShowGridLines" and the two values "False" and "True";
        /// DoSwitch forwards the chart to the pin that matches the value it is given.
        /// </summary>
        public class SwitchRenderGridLines: Switch<FlowChart>
        {
            public SwitchRenderGridLines():base("ShowGridLines",new []{"False","True"})
            {
            }
            protected override void DoSwitch(string switchValue, FlowChart sendValue1)
            {
                // The comparison is exact and case-sensitive, so a value of "true" matches neither
                // branch; no pin fires, and the flow's TriggerOut is never raised.
                if(switchValue=="False")
                    FalseOutputPin(sendValue1);
                else if(switchValue=="True")
                    TrueOutputPin(sendValue1);
            }
            // the output pins
            public event Action<FlowChart> FalseOutputPin;
            public event Action<FlowChart> TrueOutputPin;
        }
    }
}
