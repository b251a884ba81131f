using DALVIZO.AppDesigner.Contracts.DataTypes;
using System;
using System.Windows;

namespace DALVIZO.AppDesigner.WPF.Validators
{
    /// <summary>
    /// Checks run in a fixed order and stop at the first failure, so only one message is ever
    /// shown.
    /// </summary>
    public class ValidateWireMapItemConnection
    {
        /// <summary>
        /// Checks existence of Source and Target Pin
        /// 
        /// The case with ignored source pin is handled here as well ...
        /// </summary>
        /// <param name="wire"></param>
        public void DefaultInputPin(AppWireMapItem wire)
        {
            // An empty tInfo means no failure so far. Each later check runs only while it stays
            // empty.
            string tInfo = string.Empty;
            // get parent (which has to be flow step)
            if (wire.Parent == null || !wire.Parent.IsFlowStep)
            {
                tInfo = "No active flow! Wire is not possible ...";
            }
            if(string.IsNullOrEmpty(tInfo))
            {
                // An empty source step key name skips the source check entirely. This is how a
                // wire with an ignored source pin passes.
                if (!string.IsNullOrEmpty(wire.Source.StepKeyName))
                {
                    // check for step in same flow
                    if (!wire.Parent.Children.ContainsKey(wire.Source.StepKeyName))
                    {
                        tInfo = string.Format("The Step '{0}' does not exist in current flow! Wire is not possible ...", wire.Source.StepKeyName);
                    }
                    else
                    {
                        // only if no pin is empty, we have to check for pin definition
                        AppFlowMapItem tSourceMapItem = wire.Parent.Children[wire.Source.StepKeyName];
                        // Pins are checked only for flow steps. For a code step any source pin
                        // name is accepted.
                        if (tSourceMapItem.IsFlowStep && !tSourceMapItem.OutputPins.ContainsKey(wire.Source.PinKeyName))
                        {
                            tInfo = string.Format("The Flow Step '{0}' does not contain Pin '{1}'! Wire is not possible ...", wire.Source.StepKeyName, wire.Source.PinKeyName);
                        }
                    }
                }
            }
            if (string.IsNullOrEmpty(tInfo))
            {
                if (!string.IsNullOrEmpty(wire.Target.StepKeyName))
                {
                    // check for step in same flow
                    if (!wire.Parent.Children.ContainsKey(wire.Target.StepKeyName))
                    {
                        tInfo = string.Format("The Step '{0}' does not exist in current flow! Wire is not possible ...", wire.Target.StepKeyName);
                    }
                    else
                    {
                        // only if no pin is empty, we have to check for pin definition
                        AppFlowMapItem tTargetMapItem = wire.Parent.Children[wire.Target.StepKeyName];
                        // The target side is checked against InputPins, mirroring the OutputPins
                        // check on the source.
                        if (tTargetMapItem.IsFlowStep && !tTargetMapItem.InputPins.ContainsKey(wire.Target.PinKeyName))
                        {
                            tInfo = string.Format("The Flow Step '{0}' does not contain Pin '{1}'! Wire is not possible ...", wire.Target.StepKeyName, wire.Target.PinKeyName);
                        }
                    }
                }
            }         
            if (string.IsNullOrEmpty(tInfo))
            {
                // The parent's TypeName must also be a FlowDefinitions key.
                // ValidateWireMapItemUniqueness.IsDuplicate indexes that dictionary directly.
                if (!AppDefinition.Instance.FlowDefinitions.ContainsKey(wire.Parent.TypeName))
                    tInfo = "No active flow! Wire is not possible";
            }
            if (string.IsNullOrEmpty(tInfo))
                ValidOutputPin(wire);
            else
            {
                // The message box is modal, so InvalidOutputPin fires only after the user closes
                // it.
                MessageBox.Show(tInfo, "Validate if wire is possible", MessageBoxButton.OK, MessageBoxImage.Hand);
                InvalidOutputPin(wire);
            }
        }

        /// <summary>
        /// Invalid wire ...
        /// </summary>
        public event Action<AppWireMapItem> InvalidOutputPin;

        /// <summary>
        /// wire is valid ...
        /// </summary>
        public event Action<AppWireMapItem> ValidOutputPin;
    }
}
