/*
 * Forwards a ribbon check box's checked state after each click as DefaultOutputPin.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;

namespace DALVIZO.AppDesigner.WPF.EventHandler
{
    public class HandleTwoStateRibbonCheckBoxClickEvent
    {
        public event Action<bool> DefaultOutputPin;

        public void ControlInputPin(RibbonCheckBox control)
        {
            // Casting the nullable IsChecked to bool assumes a two-state box, where the state
            // after a click is true or false.
            control.Click += new RoutedEventHandler((object s, RoutedEventArgs e) => DefaultOutputPin.Invoke((bool)control.IsChecked));
        }
	}
}
