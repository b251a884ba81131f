/*
 * Connects the grid lines ribbon check box to the saved options and to the grid line switch. A
 * click saves a bool option, and the bool becomes text that is set as the value of the nested
 * switch. The switch's value output then becomes a plain trigger raised through DefaultOutputPin.
 * Only the switch's value output is wired here, not its true and false outputs. BuildInstances
 * must run before BuildFlows.
 */
using DALVIZO.AppDesigner.Core.Patterns;
using DALVIZO.AppDesigner.WPF;
using DALVIZO.AppDesigner.WPF.EventHandler;
using DALVIZO.AppDesigner.WPF.Savers;
using DALVIZO.AppDesigner.WPF.Senders;
using DALVIZO.AppDesigner.WPF.TypeConverters;
using System;

namespace DALVIZO.AppDesigner
{
    public class ManageFlowChartShowGridLinesOptionFlow
    {
        /// <summary>
        /// Switch named "ShowGridLines" with the two values "False" and "True"; DoSwitch raises the
        /// output event that matches the value.
        /// </summary>
        public class SwitchRenderGridLines : Switch
        {
            public event Action FalseOutputPin;
            public event Action TrueOutputPin;
            public SwitchRenderGridLines() : base("ShowGridLines", new string[]{"False", "True"})
            {
            }
            /// <summary>
            /// The match is exact and case-sensitive, so any other text, such as "false", raises
            /// neither output.
            /// </summary>
            protected override void DoSwitch(string switchValue)
            {
                if (switchValue == "False")  FalseOutputPin();
                else if (switchValue == "True")  TrueOutputPin();
            }
        }
        SendUIControls _SendUIControls = null;
        HandleTwoStateRibbonCheckBoxClickEvent _HandleTwoStateRibbonCheckBoxClickEvent = null;
        SaveBoolOption _SaveBoolOption = null;
        ConvertToString _ConvertToString = null;
        public ConvertToTrigger<string> _ConvertAnythingToTrigger1 = null;
        public SwitchRenderGridLines _SwitchRenderGridLines = null;
        public ManageFlowChartShowGridLinesOptionFlow()
        {
        }
        public void BuildInstances(AppBuilder appBuilder)
        {
            _SendUIControls = appBuilder.SingleInstances.SendUIControlsInstance;
            _HandleTwoStateRibbonCheckBoxClickEvent = new HandleTwoStateRibbonCheckBoxClickEvent();
            _SaveBoolOption = new SaveBoolOption();
            _ConvertToString = new ConvertToString();
            _ConvertAnythingToTrigger1 = new ConvertToTrigger<string>();
            _SwitchRenderGridLines = new SwitchRenderGridLines();
        }
        public void BuildFlows()
        {
            _SendUIControls.FlowChartGridLinesControl += _HandleTwoStateRibbonCheckBoxClickEvent.ControlInputPin;
            _SendUIControls.FlowChartGridLinesParameterName += _SaveBoolOption.ParameterNameInputPin;
            // The check state is saved to the cfg and set as the "ShowGridLines" switch value, which the
            // render flow's switch shares, then the flow chart is rendered again.
            _HandleTwoStateRibbonCheckBoxClickEvent.DefaultOutputPin += _SaveBoolOption.ValueInputPin;
            // The converter takes the saver's bool on BoolInputPin and hands text to the switch,
            // whose values are strings.
            _SaveBoolOption.DefaultOutputPin += _ConvertToString.BoolInputPin;
            _ConvertToString.DefaultOutputPin += _SwitchRenderGridLines.SetSwitchValueInputPin;
            // The trigger hangs off SwitchValueOutputPin, so the re-render starts only after the
            // switch holds the new value.
            _SwitchRenderGridLines.SwitchValueOutputPin += _ConvertAnythingToTrigger1.DefaultInputPin;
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
