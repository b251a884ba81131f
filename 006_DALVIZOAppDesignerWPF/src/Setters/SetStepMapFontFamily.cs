/*
 * Sets the font of the main window's step map tree view from the incoming family name, then echoes
 * that name on DefaultOutputPin.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;

namespace DALVIZO.AppDesigner.WPF.Setters
{
    public class SetStepMapFontFamily
    {
        public event Action<string> DefaultOutputPin;

        public void DefaultInputPin(string value)
        {
            var fontFamily = new FontFamily(value);
            MainWindow.Instance.StepMapTreeView.FontFamily = fontFamily;

            this.DefaultOutputPin(value);
        }
    }
}
