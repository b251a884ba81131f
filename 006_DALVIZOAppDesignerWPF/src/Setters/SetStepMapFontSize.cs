/*
 * Sets the font size of the step map tree view to the incoming value, then echoes the same value
 * on DefaultOutputPin.
 */
using System;
using System.Windows.Controls;

namespace DALVIZO.AppDesigner.WPF.Setters
{
    public class SetStepMapFontSize
    {
        public event Action<double> DefaultOutputPin;

        public void DefaultInputPin(double value)
        {
            MainWindow.Instance.StepMapTreeView.FontSize = value;

            this.DefaultOutputPin(value);
        }
    }
}
