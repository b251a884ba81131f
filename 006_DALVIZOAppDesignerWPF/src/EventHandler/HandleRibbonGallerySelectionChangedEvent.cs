/*
 * Forwards each selection change of a ribbon gallery as DefaultOutputPin, carrying the text of the
 * newly selected value.
 */
using System;
using System.Windows.Controls.Ribbon;
using System.Windows;

namespace DALVIZO.AppDesigner.WPF.EventHandler
{
    public class HandleRibbonGallerySelectionChangedEvent
    {
        public event Action<string> DefaultOutputPin;

        public void ControlInputPin(RibbonGallery control)
        {
            // The string passed on is whatever ToString returns for the new selected object, not
            // an index.
            control.SelectionChanged += new RoutedPropertyChangedEventHandler<object>((object s, RoutedPropertyChangedEventArgs<object> e) => DefaultOutputPin.Invoke(e.NewValue.ToString()));
        }
	}
}
