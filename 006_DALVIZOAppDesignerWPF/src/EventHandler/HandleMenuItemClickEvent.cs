/*
 * Turns clicks on a menu item into the parameterless Out event; In wires one item, and Out needs a
 * subscriber before it is clicked.
 */
using System;
using System.Windows;
using System.Windows.Controls;


namespace DALVIZO.AppDesigner.WPF.EventHandler
{
    public class HandleMenuItemClickEvent
    {
        public event Action Out;

        public void In(MenuItem menuItem)
        {
            menuItem.Click += new RoutedEventHandler((object sender, RoutedEventArgs e) => Out.Invoke());
        }
    }
}
