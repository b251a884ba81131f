/*
 * Stores the left grid column's width in the shared AppDesignerConfig under the key
 * "GridColumnLeftWitdh" when the main window closes. Configure hooks two paths. The close button
 * saves the width and then closes the window. The window's Closing event saves it again, so
 * closing by any other route also records it.
 */
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.WPF;
using DALVIZO.AppDesigner.Core.Interfaces;
using System;
using System.ComponentModel;
using System.Windows;

namespace DALVIZO.AppDesigner.WPF.EventHandler
{
    public class HandleCloseMainWindowEvent : IConfigure
    {
        public void Configure(object arg)
        {
            MainWindow.Instance.CloseApplicationButton.Click += new RoutedEventHandler(CloseApplicationButton_Click);
            MainWindow.Instance.Closing += new CancelEventHandler(Instance_Closing);
        }

        private void CloseApplicationButton_Click(object sender, RoutedEventArgs e)
        {
            // Only the GridLength number is saved, not its unit, so a star or auto width is stored
            // as a bare number.
            AppDesignerConfig.Instance.SetValue("GridColumnLeftWitdh", MainWindow.Instance.GridColumnLeft.Width.Value);
            MainWindow.Instance.Close();
        }

        private void Instance_Closing(object sender, CancelEventArgs e)
        {
            AppDesignerConfig.Instance.SetValue("GridColumnLeftWitdh", MainWindow.Instance.GridColumnLeft.Width.Value);
        }

    }
}
