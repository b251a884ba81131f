/*
 * Connects the flow map font size ribbon gallery to a converter that turns its output into a
 * double. The double is saved as an option and passed to the flow map font size setter, with a
 * double terminator at the end. Every field starts as null and is set only in BuildInstances, so
 * BuildFlows must follow it. Configure and Initialize do nothing here.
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

    public class ManageFlowMapFontSizeOptionFlow
    {
        private SendUIControls _SendUIControls = null;
        private HandleRibbonGallerySelectionChangedEvent _HandleRibbonGallerySelectionChangedEvent = null;
        /// <summary>
        /// The only step between the gallery handler and the double saver. Removing it would leave
        /// the saver's value pin unconnected.
        /// </summary>
        private ConvertToDouble _ConvertToDouble = null;
        private SaveDoubleOption _SaveDoubleOption = null;
        private SetFlowMapFontSize _SetFlowMapFontSize = null;
        public Terminator<double> _TerminateAnything = null;
        public ManageFlowMapFontSizeOptionFlow()
        {
            // Empty
        }
        public void BuildInstances(AppBuilder appBuilder)
        {
            // Taken from appBuilder.SingleInstances; every other part below is created new.
            _SendUIControls = appBuilder.SingleInstances.SendUIControlsInstance;
            _HandleRibbonGallerySelectionChangedEvent = new HandleRibbonGallerySelectionChangedEvent();
            _ConvertToDouble = new ConvertToDouble();
            _SaveDoubleOption = new SaveDoubleOption();
            _SetFlowMapFontSize = new SetFlowMapFontSize();
            _TerminateAnything = new Terminator<double>();
        }
        public void BuildFlows()
        {
            _SendUIControls.FlowMapFontSizeControl += _HandleRibbonGallerySelectionChangedEvent.ControlInputPin;
            // The parameter name reaches the saver on its own pin, apart from the converted value.
            _SendUIControls.FlowMapFontSizeParameterName += _SaveDoubleOption.ParameterNameInputPin;
            // The gallery hands out the size as text; it is saved to the cfg as a double, then shown.
            _HandleRibbonGallerySelectionChangedEvent.DefaultOutputPin += _ConvertToDouble.StringInputPin;
            _ConvertToDouble.DefaultOutputPin += _SaveDoubleOption.ValueInputPin;
            _SaveDoubleOption.DefaultOutputPin += _SetFlowMapFontSize.DefaultInputPin;
            _SetFlowMapFontSize.DefaultOutputPin += _TerminateAnything.DefaultInputPin;
        }
        public void Configure(object value)
        {
        }
        public void Initialize(object value)
        {
        }
    }
}
