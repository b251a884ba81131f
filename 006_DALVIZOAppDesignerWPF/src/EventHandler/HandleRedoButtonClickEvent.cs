/*
 * Relays each click on the main window's redo button as the parameterless DefaultOutputPin event,
 * which needs a subscriber attached before the first click.
 */
using DALVIZO.AppDesigner.Core.Interfaces;
using System;
using System.Windows;

namespace DALVIZO.AppDesigner.WPF.EventHandler
{
    public class HandleRedoButtonClickEvent : IConfigure
    {
        public event Action DefaultOutputPin;

        public void Configure(object arg)
        {
            MainWindow.Instance.TextRedoButton.Click += (sender, e) => { DefaultOutputPin(); };
        }
    }
}
