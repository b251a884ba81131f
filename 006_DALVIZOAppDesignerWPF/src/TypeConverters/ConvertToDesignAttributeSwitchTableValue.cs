/*
 * Maps a design attribute's element type to one of five text values and emits it on
 * DefaultOutputPin. Input and output pins share one test: PinHelperEx.IsFlowPin on the element key
 * chooses FlowPin or StepPin.
 */
using DALVIZO.AppDesigner.Contracts.Enumerators;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.WPF.Helpers;
using System;

namespace DALVIZO.AppDesigner.WPF.TypeConverters
{
    public class ConvertToDesignAttributeSwitchTableValue
    {
        public event Action<string> DefaultOutputPin;

        public void DefaultInputPin(AppDesignAttribute designAttribute)
        {
            string value = string.Empty;
            switch (designAttribute.ElementType)
            {
                case ElementTypes.FlowRemark:
                    value = "FlowRemark";
                    break;

                case ElementTypes.InputPin:
                    // Example: an InputPin attribute whose key passes IsFlowPin becomes FlowPin.
                    // With any other key it becomes StepPin. The OutputPin case below does the
                    // same.
                    if (PinHelperEx.IsFlowPin(designAttribute.ElementKey))
                        value = "FlowPin";
                    else
                        value = "StepPin";
                    break;

                case ElementTypes.OutputPin:
                    if (PinHelperEx.IsFlowPin(designAttribute.ElementKey))
                        value = "FlowPin";
                    else
                        value = "StepPin";
                    break;

                case ElementTypes.Step:
                    value = "Step";
                    break;

                case ElementTypes.Wire:
                    value = "Wire";
                    break;

                default:
                    // Any other element type throws here, so nothing is emitted for it.
                    throw new ArgumentOutOfRangeException("designAttribute", "ConvertToDesignAttributeSwitchTableValue: This type of design attribute is not supported!");
            }

            this.DefaultOutputPin(value);
        }
    }
}
