/*
 * Handles the step map root flows check box. A click on the two-state ribbon check box is saved as
 * a bool option, turned into a trigger and passed into a PresentMapsFlow, whose TriggerOut ends at
 * a terminator. The nested flow is created in the constructor, so BuildInstances, BuildFlows,
 * Configure and Initialize can each forward to it after doing their own part. BuildFlows
 * subscribes to fields that start as null, so BuildInstances must run first.
 */
namespace DALVIZO.AppDesigner
{
    using DALVIZO.AppBuilder.Generator;
    using DALVIZO.AppDesigner.Core.Patterns;
    using DALVIZO.AppDesigner.WPF;
    using DALVIZO.AppDesigner.WPF.ConvertTypes;
    using DALVIZO.AppDesigner.WPF.EventHandler;
    using DALVIZO.AppDesigner.WPF.Savers;
    using DALVIZO.AppDesigner.WPF.Senders;
    using DALVIZO.AppDesigner.WPF.Setters;

    public class ManageStepMapShowRootFlowsOptionFlow
    {
        /// <summary>
        /// Created per instance in the constructor and only settable privately, so this flow owns
        /// its own PresentMapsFlow.
        /// </summary>
        public PresentMapsFlow PresentMapsFlowInstance { get; private set; } = null;
        private SendUIControls _SendUIControls = null;
        private HandleTwoStateRibbonCheckBoxClickEvent _HandleTwoStateRibbonCheckBoxClickEvent = null;
        private SaveBoolOption _SaveBoolOption = null;
        public ConvertToTrigger<bool> _ConvertAnythingToTrigger1 = null;
        public Terminator _TerminateAnything = null;
        public ManageStepMapShowRootFlowsOptionFlow()
        {
            PresentMapsFlowInstance = new PresentMapsFlow();
        }
        public void BuildInstances(AppBuilder appBuilder)
        {
            _SendUIControls = appBuilder.SingleInstances.SendUIControlsInstance;
            _HandleTwoStateRibbonCheckBoxClickEvent = new HandleTwoStateRibbonCheckBoxClickEvent();
            _SaveBoolOption = new SaveBoolOption();
            // Adapts the saver's bool output to PresentMapsFlow.TriggerIn, the next pin in the
            // chain.
            _ConvertAnythingToTrigger1 = new ConvertToTrigger<bool>();
            _TerminateAnything = new Terminator();
            PresentMapsFlowInstance.BuildInstances(appBuilder);
        }
        public void BuildFlows()
        {
            _SendUIControls.StepMapRootFlowsControl += _HandleTwoStateRibbonCheckBoxClickEvent.ControlInputPin;
            _SendUIControls.StepMapRootFlowsParameterName += _SaveBoolOption.ParameterNameInputPin;
            // The check state is saved to the cfg, then the maps are presented again with it.
            _HandleTwoStateRibbonCheckBoxClickEvent.DefaultOutputPin += _SaveBoolOption.ValueInputPin;
            _SaveBoolOption.DefaultOutputPin += _ConvertAnythingToTrigger1.DefaultInputPin;
            _ConvertAnythingToTrigger1.DefaultOutputPin += PresentMapsFlowInstance.TriggerIn;
            PresentMapsFlowInstance.TriggerOut += _TerminateAnything.DefaultInputPin;

            // Called after this class's own wires are attached, so the nested flow adds its inner
            // wiring last.
            PresentMapsFlowInstance.BuildFlows();
        }
        public void Configure(object value)
        {
            PresentMapsFlowInstance.Configure(value);
        }
        public void Initialize(object value)
        {
            PresentMapsFlowInstance.Initialize(value);
        }
    }
}
