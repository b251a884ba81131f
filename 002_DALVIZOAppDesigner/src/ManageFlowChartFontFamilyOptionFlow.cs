/*
 * Connects the flow chart font family ribbon gallery to a string option saver and then to the
 * chart font family setter, with a string terminator at the end. BuildInstances creates each part
 * and takes the UI control sender from appBuilder.SingleInstances. BuildFlows then joins them with
 * +=, so BuildInstances has to run first; otherwise BuildFlows dereferences fields that start as
 * null. Configure and Initialize do nothing for this option.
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

    /// <summary>
    /// Holds the parts of the flow chart font family option: a ribbon gallery selection handler, a
    /// string option saver and the chart font family setter.
    /// </summary>
    public class ManageFlowChartFontFamilyOptionFlow
    {
        /// <summary>
        /// Not created here: BuildInstances takes it from appBuilder.SingleInstances. It supplies
        /// both the gallery control and the parameter name the saver needs.
        /// </summary>
        private SendUIControls _SendUIControls = null;
        private HandleRibbonGallerySelectionChangedEvent _HandleRibbonGallerySelectionChangedEvent = null;
        private SaveStringOption _SaveStringOption = null;
        private SetFlowChartFontFamily _SetFlowChartFontFamily = null;
        /// <summary>
        /// Last part of the chain, placed after the setter. It is only created in BuildInstances,
        /// so it stays null until then.
        /// </summary>
        public Terminator<string> _TerminateAnything = null;
        public ManageFlowChartFontFamilyOptionFlow()
        {
            // Empty
        }
        public void BuildInstances(AppBuilder appBuilder)
        {
            _SendUIControls = appBuilder.SingleInstances.SendUIControlsInstance;
            _HandleRibbonGallerySelectionChangedEvent = new HandleRibbonGallerySelectionChangedEvent();
            _SaveStringOption = new SaveStringOption();
            _SetFlowChartFontFamily = new SetFlowChartFontFamily();
            _TerminateAnything = new Terminator<string>();
        }
        public void BuildFlows()
        {
            _SendUIControls.FlowChartFontFamilyControl += _HandleRibbonGallerySelectionChangedEvent.ControlInputPin;
            // The saver gets its parameter name from a second sender event, separate from the
            // value pin wired below.
            _SendUIControls.FlowChartFontFamilyParameterName += _SaveStringOption.ParameterNameInputPin;
            // The chosen family is saved to the cfg first, then shown.
            _HandleRibbonGallerySelectionChangedEvent.DefaultOutputPin += _SaveStringOption.ValueInputPin;
            _SaveStringOption.DefaultOutputPin += _SetFlowChartFontFamily.DefaultInputPin;
            _SetFlowChartFontFamily.DefaultOutputPin += _TerminateAnything.DefaultInputPin;
        }
        public void Configure(object value)
        {
        }
        public void Initialize(object value)
        {
        }
    }
}
