/*
 * Configure sets up the main window once. The left grid column takes its width from a
 * configuration value, and the zoom combo box gets fixed factors from 0.2 to 4.0.
 */
using DALVIZO.AppDesigner.Contracts.DataTypes;
using System.Windows;
using DALVIZO.AppDesigner.Core.Interfaces;

namespace DALVIZO.AppDesigner.WPF.Presenters
{
    public class PresentMainWindow : IConfigure
    {
        #region Methods

        public void Configure(object arg)
        {
            GridLength tGridLength = new GridLength(AppDesignerConfig.Instance.GetValueAsDouble("GridColumnLeftWitdh"));
            MainWindow.Instance.GridColumnLeft.Width = tGridLength;

            var tZoomValues = new[] { 0.2, 0.4, 0.6, 0.8, 0.9, 1.0, 1.1, 1.2, 1.4, 1.6, 1.8, 2.0, 2.5, 3.0, 4.0 };
            MainWindow.Instance.ZoomComboBox.ItemsSource = tZoomValues;
            // Selecting 1.0 starts the view unscaled.
            MainWindow.Instance.ZoomComboBox.SelectedItem = 1.0;
        }
        #endregion Methods
    }
}
