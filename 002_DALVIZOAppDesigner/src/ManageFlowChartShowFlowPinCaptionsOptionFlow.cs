/*
 * Connects the flow pin captions ribbon gallery to the saved options. A selection change goes to a
 * string option saver, and once the value is saved it becomes a plain trigger raised through
 * DefaultOutputPin. BuildInstances must run before BuildFlows, because BuildFlows subscribes to
 * the fields it fills. Configure and Initialize are empty.
 */
using DALVIZO.AppDesigner.Core.Patterns;
using DALVIZO.AppDesigner.WPF;
using DALVIZO.AppDesigner.WPF.ConvertTypes;
using DALVIZO.AppDesigner.WPF.EventHandler;
using DALVIZO.AppDesigner.WPF.Savers;
using DALVIZO.AppDesigner.WPF.Senders;
using System;

namespace DALVIZO.AppDesigner
{
    public class ManageFlowChartShowFlowPinCaptionsOptionFlow
    {
        SendUIControls _SendUIControls = null;
        HandleRibbonGallerySelectionChangedEvent _HandleRibbonGallerySelectionChangedEvent = null;
        SaveStringOption _SaveStringOption = null;
        public ConvertToTrigger<string> _ConvertAnythingToTrigger1 = null;
        public ManageFlowChartShowFlowPinCaptionsOptionFlow()
        {
        }
        public void BuildInstances(AppBuilder appBuilder)
        {
            // The sender is the shared single instance, so its events are the same ones other
            // flows use; the other parts are new for each flow.
            _SendUIControls = appBuilder.SingleInstances.SendUIControlsInstance;
            _HandleRibbonGallerySelectionChangedEvent = new HandleRibbonGallerySelectionChangedEvent();
            _SaveStringOption = new SaveStringOption();
            _ConvertAnythingToTrigger1 = new ConvertToTrigger<string>();
        }
        public void BuildFlows()
        {
            _SendUIControls.FlowChartFlowPinCaptionsControl += _HandleRibbonGallerySelectionChangedEvent.ControlInputPin;
            _SendUIControls.FlowChartFlowPinCaptionsParameterName += _SaveStringOption.ParameterNameInputPin;
            // The caption mode is saved to the cfg, then the flow chart is rendered again with it.
            _HandleRibbonGallerySelectionChangedEvent.DefaultOutputPin += _SaveStringOption.ValueInputPin;
            _SaveStringOption.DefaultOutputPin += _ConvertAnythingToTrigger1.DefaultInputPin;
            // A lambda is used because an event can only be raised inside its own class;
            // DefaultOutputPin needs a subscriber before the gallery selection changes.
            _ConvertAnythingToTrigger1.DefaultOutputPin += () => DefaultOutputPin();
        }
        public void Configure(object value)
        {
        }
        public void Initialize(object value)
        {
        }
        public event Action DefaultOutputPin;
    }
}
