/*
 * Relays each click on the main window's new-file button as the parameterless DefaultOutputPin
 * event; Configure ignores its argument and needs MainWindow.Instance already set.
 */
using DALVIZO.AppDesigner.Core.Interfaces;
using System;
using System.Windows;

namespace DALVIZO.AppDesigner.WPF.EventHandler
{
    public class HandleNewFileButtonClickEvent : IConfigure
    {
        public event Action DefaultOutputPin;

        public void Configure(object arg)
        {
            MainWindow.Instance.NewFileButton.Click += (sender, e) => { DefaultOutputPin(); };
        }
    }
}
