/*
 * Sets the font size of the flow chart scroll viewer to the incoming value, then echoes the same
 * value on DefaultOutputPin.
 */
using System;
using System.Windows.Controls;

namespace DALVIZO.AppDesigner.WPF.Setters
{
    public class SetFlowChartFontSize
    {
        public event Action<double> DefaultOutputPin;

        public void DefaultInputPin(double value)
        {
            MainWindow.Instance.FlowChartScrollViewer.FontSize = value;

            this.DefaultOutputPin(value);
        }
    }
}
