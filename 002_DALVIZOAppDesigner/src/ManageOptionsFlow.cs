/*
 * Groups the designer's option flows under one owner and drives four setup stages on all of them.
 * The constructor creates every child flow. BuildInstances then creates the terminator and calls
 * each child's BuildInstances with the same appBuilder. BuildFlows joins four flow chart
 * show-option flows into one render-then-reselect chain, then lets each child wire itself.
 * Configure and Initialize pass one value on to each child. The children's BuildFlows subscribe to
 * fields that BuildInstances fills, so BuildInstances has to run before BuildFlows.
 */
namespace DALVIZO.AppDesigner
{
    using DALVIZO.AppBuilder.Generator;
    using DALVIZO.AppDesigner.Core.Patterns;

    /// <summary>
    /// Holds eighteen flows: six font family or size children, six map show-option children, four
    /// flow chart show-option children, one render flow and one reselect flow.
    /// </summary>
    public class ManageOptionsFlow
    {
        /// <summary>
        /// These six font family and font size children, for the flow chart, flow map and step map,
        /// take their values from ribbon galleries. Their Configure and Initialize bodies are
        /// empty.
        /// </summary>
        public ManageFlowChartFontFamilyOptionFlow ManageFlowChartFontFamilyOptionFlowInstance { get; private set; } = null;
        public ManageFlowChartFontSizeOptionFlow ManageFlowChartFontSizeOptionFlowInstance { get; private set; } = null;
        public ManageFlowMapFontFamilyOptionFlow ManageFlowMapFontFamilyOptionFlowInstance { get; private set; } = null;
        public ManageFlowMapFontSizeOptionFlow ManageFlowMapFontSizeOptionFlowInstance { get; private set; } = null;
        /// <summary>
        /// Each of these six map show-option children creates its own PresentMapsFlow. A click in
        /// one of them triggers that child's copy, and Configure and Initialize reach all six
        /// copies.
        /// </summary>
        public ManageFlowMapShowPinsOptionFlow ManageFlowMapShowPinsOptionFlowInstance { get; private set; } = null;
        public ManageFlowMapShowSingleStepsOptionFlow ManageFlowMapShowSingleStepsOptionFlowInstance { get; private set; } = null;
        public ManageStepMapFontFamilyOptionFlow ManageStepMapFontFamilyOptionFlowInstance { get; private set; } = null;
        public ManageStepMapFontSizeOptionFlow ManageStepMapFontSizeOptionFlowInstance { get; private set; } = null;
        public ManageStepMapShowFlowStepsOptionFlow ManageStepMapShowFlowStepsOptionFlowInstance { get; private set; } = null;
        public ManageStepMapShowPinsOptionFlow ManageStepMapShowPinsOptionFlowInstance { get; private set; } = null;
        public ManageStepMapShowRootFlowsOptionFlow ManageStepMapShowRootFlowsOptionFlowInstance { get; private set; } = null;
        public ManageStepMapShowSingleStepsOptionFlow ManageStepMapShowSingleStepsOptionFlowInstance { get; private set; } = null;
        /// <summary>
        /// Unlike the map children, these four flow chart show-option children have their
        /// DefaultOutputPin wired in BuildFlows below to the shared RenderFlowChartFlow.
        /// </summary>
        public ManageFlowChartShowFlowPinCaptionsOptionFlow ManageFlowChartShowFlowPinCaptionsOptionFlowInstance { get; private set; } = null;
        public ManageFlowChartShowGridLinesOptionFlow ManageFlowChartShowGridLinesOptionFlowInstance { get; private set; } = null;
        public ManageFlowChartShowStepPinCaptionsOptionFlow ManageFlowChartShowStepPinCaptionsOptionFlowInstance { get; private set; } = null;
        public ManageFlowChartShowWireCaptionsOptionFlow ManageFlowChartShowWireCaptionsOptionFlowInstance { get; private set; } = null;
        /// <summary>
        /// One render flow and one reselect flow serve all four flow chart show-option children.
        /// </summary>
        public RenderFlowChartFlow RenderFlowChartFlowInstance { get; private set; } = null;
        public ReSelectFlowChartItemFlow ReSelectFlowChartItemFlowInstance { get; private set; } = null;
        /// <summary>
        /// End of the render and reselect chain. It is created in BuildInstances, not in the
        /// constructor, so it is null until then.
        /// </summary>
        public Terminator _TerminateAnything = null;
        /// <summary>
        /// Only creates the children. There is no wiring and no appBuilder access here, so nothing
        /// is connected until BuildFlows runs.
        /// </summary>
        public ManageOptionsFlow()
        {
            ManageFlowChartFontFamilyOptionFlowInstance = new ManageFlowChartFontFamilyOptionFlow();
            ManageFlowChartFontSizeOptionFlowInstance = new ManageFlowChartFontSizeOptionFlow();
            ManageFlowMapFontFamilyOptionFlowInstance = new ManageFlowMapFontFamilyOptionFlow();
            ManageFlowMapFontSizeOptionFlowInstance = new ManageFlowMapFontSizeOptionFlow();
            ManageFlowMapShowPinsOptionFlowInstance = new ManageFlowMapShowPinsOptionFlow();
            ManageFlowMapShowSingleStepsOptionFlowInstance = new ManageFlowMapShowSingleStepsOptionFlow();
            ManageStepMapFontFamilyOptionFlowInstance = new ManageStepMapFontFamilyOptionFlow();
            ManageStepMapFontSizeOptionFlowInstance = new ManageStepMapFontSizeOptionFlow();
            ManageStepMapShowFlowStepsOptionFlowInstance = new ManageStepMapShowFlowStepsOptionFlow();
            ManageStepMapShowPinsOptionFlowInstance = new ManageStepMapShowPinsOptionFlow();
            ManageStepMapShowRootFlowsOptionFlowInstance = new ManageStepMapShowRootFlowsOptionFlow();
            ManageStepMapShowSingleStepsOptionFlowInstance = new ManageStepMapShowSingleStepsOptionFlow();
            ManageFlowChartShowFlowPinCaptionsOptionFlowInstance = new ManageFlowChartShowFlowPinCaptionsOptionFlow();
            ManageFlowChartShowGridLinesOptionFlowInstance = new ManageFlowChartShowGridLinesOptionFlow();
            ManageFlowChartShowStepPinCaptionsOptionFlowInstance = new ManageFlowChartShowStepPinCaptionsOptionFlow();
            ManageFlowChartShowWireCaptionsOptionFlowInstance = new ManageFlowChartShowWireCaptionsOptionFlow();
            RenderFlowChartFlowInstance = new RenderFlowChartFlow();
            ReSelectFlowChartItemFlowInstance = new ReSelectFlowChartItemFlow();
        }
        /// <summary>
        /// Passes the same appBuilder to each child in a fixed order. The map show-option children
        /// pass it on again to their own PresentMapsFlow.
        /// </summary>
        public void BuildInstances(AppBuilder appBuilder)
        {
            // Must exist before BuildFlows subscribes it to ReSelectFlowChartItemFlow.TriggerOut.
            _TerminateAnything = new Terminator();
            ManageFlowChartFontFamilyOptionFlowInstance.BuildInstances(appBuilder);
            ManageFlowChartFontSizeOptionFlowInstance.BuildInstances(appBuilder);
            ManageFlowMapFontFamilyOptionFlowInstance.BuildInstances(appBuilder);
            ManageFlowMapFontSizeOptionFlowInstance.BuildInstances(appBuilder);
            ManageFlowMapShowPinsOptionFlowInstance.BuildInstances(appBuilder);
            ManageFlowMapShowSingleStepsOptionFlowInstance.BuildInstances(appBuilder);
            ManageStepMapFontFamilyOptionFlowInstance.BuildInstances(appBuilder);
            ManageStepMapFontSizeOptionFlowInstance.BuildInstances(appBuilder);
            ManageStepMapShowFlowStepsOptionFlowInstance.BuildInstances(appBuilder);
            ManageStepMapShowPinsOptionFlowInstance.BuildInstances(appBuilder);
            ManageStepMapShowRootFlowsOptionFlowInstance.BuildInstances(appBuilder);
            ManageStepMapShowSingleStepsOptionFlowInstance.BuildInstances(appBuilder);
            ManageFlowChartShowFlowPinCaptionsOptionFlowInstance.BuildInstances(appBuilder);
            ManageFlowChartShowGridLinesOptionFlowInstance.BuildInstances(appBuilder);
            ManageFlowChartShowStepPinCaptionsOptionFlowInstance.BuildInstances(appBuilder);
            ManageFlowChartShowWireCaptionsOptionFlowInstance.BuildInstances(appBuilder);
            RenderFlowChartFlowInstance.BuildInstances(appBuilder);
            ReSelectFlowChartItemFlowInstance.BuildInstances(appBuilder);
        }
        /// <summary>
        /// The shared chain is wired before the children add their own inner wires. Every pin used
        /// here belongs to an object made in the constructor, but the terminator is made in
        /// BuildInstances, which therefore has to come first.
        /// </summary>
        public void BuildFlows()
        {
            // Four separate subscriptions to the same TriggerIn. An output from any one of these
            // four children starts RenderFlowChartFlow, one subscription per child.
            ManageFlowChartShowFlowPinCaptionsOptionFlowInstance.DefaultOutputPin += RenderFlowChartFlowInstance.TriggerIn;
            ManageFlowChartShowGridLinesOptionFlowInstance.DefaultOutputPin += RenderFlowChartFlowInstance.TriggerIn;
            ManageFlowChartShowStepPinCaptionsOptionFlowInstance.DefaultOutputPin += RenderFlowChartFlowInstance.TriggerIn;
            ManageFlowChartShowWireCaptionsOptionFlowInstance.DefaultOutputPin += RenderFlowChartFlowInstance.TriggerIn;
            // Chains the reselect flow after the render flow, so a render started by any of the
            // four children is followed by ReSelectFlowChartItemFlow.
            RenderFlowChartFlowInstance.TriggerOut += ReSelectFlowChartItemFlowInstance.TriggerIn;
            ReSelectFlowChartItemFlowInstance.TriggerOut += _TerminateAnything.DefaultInputPin;
            // Each child now wires itself. The font children connect gallery handlers to savers
            // and setters, and the map show-option children also call BuildFlows on their own
            // PresentMapsFlow.
            ManageFlowChartFontFamilyOptionFlowInstance.BuildFlows();
            ManageFlowChartFontSizeOptionFlowInstance.BuildFlows();
            ManageFlowMapFontFamilyOptionFlowInstance.BuildFlows();
            ManageFlowMapFontSizeOptionFlowInstance.BuildFlows();
            ManageFlowMapShowPinsOptionFlowInstance.BuildFlows();
            ManageFlowMapShowSingleStepsOptionFlowInstance.BuildFlows();
            ManageStepMapFontFamilyOptionFlowInstance.BuildFlows();
            ManageStepMapFontSizeOptionFlowInstance.BuildFlows();
            ManageStepMapShowFlowStepsOptionFlowInstance.BuildFlows();
            ManageStepMapShowPinsOptionFlowInstance.BuildFlows();
            ManageStepMapShowRootFlowsOptionFlowInstance.BuildFlows();
            ManageStepMapShowSingleStepsOptionFlowInstance.BuildFlows();
            ManageFlowChartShowFlowPinCaptionsOptionFlowInstance.BuildFlows();
            ManageFlowChartShowGridLinesOptionFlowInstance.BuildFlows();
            ManageFlowChartShowStepPinCaptionsOptionFlowInstance.BuildFlows();
            ManageFlowChartShowWireCaptionsOptionFlowInstance.BuildFlows();
            RenderFlowChartFlowInstance.BuildFlows();
            ReSelectFlowChartItemFlowInstance.BuildFlows();
        }
        /// <summary>
        /// Hands one value to each child, in the same order as BuildInstances. The six font
        /// children ignore it, and the six map show-option children forward it to their
        /// PresentMapsFlow.
        /// </summary>
        public void Configure(object value)
        {
            ManageFlowChartFontFamilyOptionFlowInstance.Configure(value);
            ManageFlowChartFontSizeOptionFlowInstance.Configure(value);
            ManageFlowMapFontFamilyOptionFlowInstance.Configure(value);
            ManageFlowMapFontSizeOptionFlowInstance.Configure(value);
            ManageFlowMapShowPinsOptionFlowInstance.Configure(value);
            ManageFlowMapShowSingleStepsOptionFlowInstance.Configure(value);
            ManageStepMapFontFamilyOptionFlowInstance.Configure(value);
            ManageStepMapFontSizeOptionFlowInstance.Configure(value);
            ManageStepMapShowFlowStepsOptionFlowInstance.Configure(value);
            ManageStepMapShowPinsOptionFlowInstance.Configure(value);
            ManageStepMapShowRootFlowsOptionFlowInstance.Configure(value);
            ManageStepMapShowSingleStepsOptionFlowInstance.Configure(value);
            ManageFlowChartShowFlowPinCaptionsOptionFlowInstance.Configure(value);
            ManageFlowChartShowGridLinesOptionFlowInstance.Configure(value);
            ManageFlowChartShowStepPinCaptionsOptionFlowInstance.Configure(value);
            ManageFlowChartShowWireCaptionsOptionFlowInstance.Configure(value);
            RenderFlowChartFlowInstance.Configure(value);
            ReSelectFlowChartItemFlowInstance.Configure(value);
        }
        /// <summary>
        /// Same fan-out as Configure, for the initialize stage. The value is not inspected at this
        /// level.
        /// </summary>
        public void Initialize(object value)
        {
            ManageFlowChartFontFamilyOptionFlowInstance.Initialize(value);
            ManageFlowChartFontSizeOptionFlowInstance.Initialize(value);
            ManageFlowMapFontFamilyOptionFlowInstance.Initialize(value);
            ManageFlowMapFontSizeOptionFlowInstance.Initialize(value);
            ManageFlowMapShowPinsOptionFlowInstance.Initialize(value);
            ManageFlowMapShowSingleStepsOptionFlowInstance.Initialize(value);
            ManageStepMapFontFamilyOptionFlowInstance.Initialize(value);
            ManageStepMapFontSizeOptionFlowInstance.Initialize(value);
            ManageStepMapShowFlowStepsOptionFlowInstance.Initialize(value);
            ManageStepMapShowPinsOptionFlowInstance.Initialize(value);
            ManageStepMapShowRootFlowsOptionFlowInstance.Initialize(value);
            ManageStepMapShowSingleStepsOptionFlowInstance.Initialize(value);
            ManageFlowChartShowFlowPinCaptionsOptionFlowInstance.Initialize(value);
            ManageFlowChartShowGridLinesOptionFlowInstance.Initialize(value);
            ManageFlowChartShowStepPinCaptionsOptionFlowInstance.Initialize(value);
            ManageFlowChartShowWireCaptionsOptionFlowInstance.Initialize(value);
            RenderFlowChartFlowInstance.Initialize(value);
            ReSelectFlowChartItemFlowInstance.Initialize(value);
        }
    }
}
