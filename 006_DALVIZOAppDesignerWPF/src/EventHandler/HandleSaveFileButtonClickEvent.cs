/*
 * Relays clicks on two main-window save buttons, one in the menu and one for quick access, as a
 * single parameterless DefaultOutputPin event.
 */
using DALVIZO.AppDesigner.Core.Interfaces;
using System;
using System.Windows;

namespace DALVIZO.AppDesigner.WPF.EventHandler
{
    public class HandleSaveFileButtonClickEvent : IConfigure
    {
        public event Action DefaultOutputPin;

        public void Configure(object arg)
        {
            MainWindow.Instance.SaveFileMenuButton.Click += (sender, e) => { DefaultOutputPin(); };
            // Both buttons raise the same event, so listeners cannot tell which one was clicked.
            MainWindow.Instance.SaveFileQuickButton.Click += (sender, e) => { DefaultOutputPin(); };
        }
    }
}
