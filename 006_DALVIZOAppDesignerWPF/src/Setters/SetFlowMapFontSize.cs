/*
 * Sets the font size of the flow map tree view to the incoming value, then echoes the same value
 * on DefaultOutputPin.
 */
using System;
using System.Windows.Controls;

namespace DALVIZO.AppDesigner.WPF.Setters
{
    public class SetFlowMapFontSize
    {
        public event Action<double> DefaultOutputPin;

        public void DefaultInputPin(double value)
        {
            MainWindow.Instance.FlowMapTreeView.FontSize = value;

            this.DefaultOutputPin(value);
        }
    }
}
