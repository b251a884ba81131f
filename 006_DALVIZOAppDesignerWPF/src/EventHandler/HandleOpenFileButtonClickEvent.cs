/*
 * Relays each click on the main window's open-file button as the parameterless DefaultOutputPin
 * event; Configure ignores its argument and needs MainWindow.Instance already set.
 */
using DALVIZO.AppDesigner.Core.Interfaces;
using System;
using System.Windows;

namespace DALVIZO.AppDesigner.WPF.EventHandler
{
    public class HandleOpenFileButtonClickEvent : IConfigure
    {
        public event Action DefaultOutputPin;

        public void Configure(object arg)
        {
            MainWindow.Instance.OpenFileButton.Click += (sender, e) => { DefaultOutputPin(); };
        }
    }
}
