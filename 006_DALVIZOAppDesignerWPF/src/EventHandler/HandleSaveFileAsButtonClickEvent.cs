/*
 * Relays each click on the main window's save-as button as DefaultOutputPin; each Configure call
 * adds another handler, so repeated calls raise it several times per click.
 */
using DALVIZO.AppDesigner.Core.Interfaces;
using System;
using System.Windows;

namespace DALVIZO.AppDesigner.WPF.EventHandler
{
    public class HandleSaveFileAsButtonClickEvent : IConfigure
    {
        public event Action DefaultOutputPin;

        public void Configure(object arg)
        {
            MainWindow.Instance.SaveFileAsButton.Click += (sender, e) => { DefaultOutputPin(); };
        }
    }
}
