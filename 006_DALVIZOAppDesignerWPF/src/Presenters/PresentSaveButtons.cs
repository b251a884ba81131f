/*
 * Enables the menu and quick save buttons only when the file has a non-empty name, then signals
 * DefaultOutputPin. Example: a new unnamed file leaves both buttons disabled.
 */
using System;
using DALVIZO.AppDesigner.Contracts.DataTypes;

namespace DALVIZO.AppDesigner.WPF.Presenters
{
    public class PresentSaveButtons
    {
        public void DefaultInputPin()
        {
            if (string.IsNullOrEmpty(AppDefinition.Instance.File.Name))
            {
                MainWindow.Instance.SaveFileMenuButton.IsEnabled = false;
                MainWindow.Instance.SaveFileQuickButton.IsEnabled = false;
            }
            else
            {
                MainWindow.Instance.SaveFileMenuButton.IsEnabled = true;
                MainWindow.Instance.SaveFileQuickButton.IsEnabled = true;
            }

            DefaultOutputPin.Invoke();
        }

        #region Events

        public event Action DefaultOutputPin;
        #endregion Events
    }
}
