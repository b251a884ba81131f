/*
 * Moves the zoom combo box's selection one entry down or up when the minus or plus button is
 * pressed, stopping at the first and last entries. Configure must run once to hook both buttons.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace DALVIZO.AppDesigner.WPF.EventHandler
{
    public class HandleZoomButtonEvents : DALVIZO.AppDesigner.Core.Interfaces.IConfigure
    {
        public void Configure(object arg)
        {
            MainWindow.Instance.ZoomPlusButton.Click += new RoutedEventHandler(ZoomPlusButton_Click);
            MainWindow.Instance.ZoomMinusButton.Click += new RoutedEventHandler(ZoomMinusButton_Click);
        }

        private void ZoomMinusButton_Click(object sender, RoutedEventArgs e)
        {
            // The current position is found by looking up SelectedValue in Items. With no
            // selection IndexOf returns -1, so minus does nothing.
            int tmpIndex = MainWindow.Instance.ZoomComboBox.Items.IndexOf(MainWindow.Instance.ZoomComboBox.SelectedValue);
            if (tmpIndex > 0)
            {
                tmpIndex--;
                MainWindow.Instance.ZoomComboBox.SelectedIndex = tmpIndex;
            }
        }

        private void ZoomPlusButton_Click(object sender, RoutedEventArgs e)
        {
            int tmpIndex = MainWindow.Instance.ZoomComboBox.Items.IndexOf(MainWindow.Instance.ZoomComboBox.SelectedValue);
            // Example: with five entries, index 3 becomes 4, but at index 4 nothing happens
            // because 4 is not less than 4. With no selection (-1), plus selects the first entry.
            if (tmpIndex < MainWindow.Instance.ZoomComboBox.Items.Count - 1)
            {
                tmpIndex++;
                MainWindow.Instance.ZoomComboBox.SelectedIndex = tmpIndex;
            }
        }
		
    }
}
