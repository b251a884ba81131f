/*
 * Forwards a text box's full text on every change as DefaultOutputPin, but only while the box has
 * focus, so changes made while it is unfocused are not passed on.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace DALVIZO.AppDesigner.WPF.EventHandler
{
    public class HandleTextBoxTextChangedEvent
    {
        public event Action<string> DefaultOutputPin;

        public void ControlInputPin(System.Windows.Controls.TextBox textbox)
        {
            textbox.TextChanged += new TextChangedEventHandler((object sender, TextChangedEventArgs e) => { if (textbox.IsFocused) DefaultOutputPin.Invoke(textbox.Text); });
        }


    }
}
