/*
 * Connects the step map font family ribbon gallery through a string option saver to the step map
 * font family setter, with a string terminator at the end. BuildInstances creates the parts and
 * takes the UI control sender from appBuilder.SingleInstances. BuildFlows only subscribes, so it
 * needs BuildInstances to have run. Configure and Initialize are empty.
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

    public class ManageStepMapFontFamilyOptionFlow
    {
        private SendUIControls _SendUIControls = null;
        private HandleRibbonGallerySelectionChangedEvent _HandleRibbonGallerySelectionChangedEvent = null;
        /// <summary>
        /// Receives the parameter name and the value on two separate pins. Both are wired in
        /// BuildFlows.
        /// </summary>
        private SaveStringOption _SaveStringOption = null;
        private SetStepMapFontFamily _SetStepMapFontFamily = null;
        public Terminator<string> _TerminateAnything = null;
        public ManageStepMapFontFamilyOptionFlow()
        {
            // Empty
        }
        public void BuildInstances(AppBuilder appBuilder)
        {
            _SendUIControls = appBuilder.SingleInstances.SendUIControlsInstance;
            _HandleRibbonGallerySelectionChangedEvent = new HandleRibbonGallerySelectionChangedEvent();
            _SaveStringOption = new SaveStringOption();
            _SetStepMapFontFamily = new SetStepMapFontFamily();
            _TerminateAnything = new Terminator<string>();
        }
        public void BuildFlows()
        {
            _SendUIControls.StepMapFontFamilyControl += _HandleRibbonGallerySelectionChangedEvent.ControlInputPin;
            // The parameter name comes straight from the sender, not through the gallery handler.
            _SendUIControls.StepMapFontFamilyParameterName += _SaveStringOption.ParameterNameInputPin;
            // The chosen family is saved to the cfg first, then shown.
            _HandleRibbonGallerySelectionChangedEvent.DefaultOutputPin += _SaveStringOption.ValueInputPin;
            _SaveStringOption.DefaultOutputPin += _SetStepMapFontFamily.DefaultInputPin;
            _SetStepMapFontFamily.DefaultOutputPin += _TerminateAnything.DefaultInputPin;
        }
        public void Configure(object value)
        {
        }
        public void Initialize(object value)
        {
        }
    }
}
