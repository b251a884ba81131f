/*
 * Connects the wire captions ribbon check box to the saved options. A click saves a bool option,
 * and the saved bool becomes a plain trigger raised through DefaultOutputPin. Unlike the grid
 * lines flow, the bool is not turned into a switch value first, so the trigger converter is typed
 * for bool instead of string. BuildInstances must run before BuildFlows.
 */
using DALVIZO.AppDesigner.Core.Patterns;
using DALVIZO.AppDesigner.WPF;
using DALVIZO.AppDesigner.WPF.EventHandler;
using DALVIZO.AppDesigner.WPF.Savers;
using DALVIZO.AppDesigner.WPF.Senders;
using System;

namespace DALVIZO.AppDesigner
{
    public class ManageFlowChartShowWireCaptionsOptionFlow
    {
        SendUIControls _SendUIControls = null;
        HandleTwoStateRibbonCheckBoxClickEvent _HandleTwoStateRibbonCheckBoxClickEvent = null;
        SaveBoolOption _SaveBoolOption = null;
        public ConvertToTrigger<bool> _ConvertAnythingToTrigger1 = null;
        public ManageFlowChartShowWireCaptionsOptionFlow()
        {
        }
        public void BuildInstances(AppBuilder appBuilder)
        {
            // The sender is shared; the three parts made below belong to this flow alone.
            _SendUIControls = appBuilder.SingleInstances.SendUIControlsInstance;
            _HandleTwoStateRibbonCheckBoxClickEvent = new HandleTwoStateRibbonCheckBoxClickEvent();
            _SaveBoolOption = new SaveBoolOption();
            _ConvertAnythingToTrigger1 = new ConvertToTrigger<bool>();
        }
        public void BuildFlows()
        {
            _SendUIControls.FlowChartWireCaptionsControl += _HandleTwoStateRibbonCheckBoxClickEvent.ControlInputPin;
            _SendUIControls.FlowChartWireCaptionsParameterName += _SaveBoolOption.ParameterNameInputPin;
            // The check state is saved to the cfg, then the flow chart is rendered again with it.
            _HandleTwoStateRibbonCheckBoxClickEvent.DefaultOutputPin += _SaveBoolOption.ValueInputPin;
            _SaveBoolOption.DefaultOutputPin += _ConvertAnythingToTrigger1.DefaultInputPin;
            // The lambda raises this class's event, which needs a subscriber before the check box
            // is clicked.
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
