/*
 * Turns a check box's state changes into the bool DefaultOutputPin event, true on check and false
 * on uncheck, but forwards only changes that happen while the box has keyboard focus.
 */
using System;
using System.Windows.Controls;
using System.Windows;

namespace DALVIZO.AppDesigner.WPF.EventHandler
{
    public class HandleCheckBoxChangedEvent
    {
        public event Action<bool> DefaultOutputPin;

        public void ControlInputPin(System.Windows.Controls.CheckBox checkBox)
        {
            // Because of the IsFocused test, a state change made while the box is unfocused, for
            // example one set from code, raises nothing.
            checkBox.Checked += new RoutedEventHandler((object sender, RoutedEventArgs e) => { if (checkBox.IsFocused) DefaultOutputPin.Invoke(true); });
            checkBox.Unchecked += new RoutedEventHandler((object sender, RoutedEventArgs e) => { if (checkBox.IsFocused) DefaultOutputPin.Invoke(false); });
        }

    }
}
