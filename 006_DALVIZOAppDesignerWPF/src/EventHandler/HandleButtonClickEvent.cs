/*
 * Turns clicks on a button into the parameterless Out event; In wires one button, and Out needs a
 * subscriber before that button is clicked.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace DALVIZO.AppDesigner.WPF.EventHandler
{
    public class HandleButtonClickEvent
    {
        public event Action Out;

        public void In(ButtonBase button)
        {
            button.Click += new RoutedEventHandler((object sender, RoutedEventArgs e) => Out.Invoke());
		}

    }
}
