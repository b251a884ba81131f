/*
 * Sets the window title to the file name, or to a fixed notice when the name is null or empty,
 * then signals DefaultOutputPin.
 */
using DALVIZO.AppDesigner.Contracts.DataTypes;
using System;

namespace DALVIZO.AppDesigner.WPF.Presenters
{
    public class PresentFileName
    {
        public void DefaultInputPin()
        {
            if (string.IsNullOrEmpty(AppDefinition.Instance.File.Name)) MainWindow.Instance.Title = "No file name!";
            else MainWindow.Instance.Title = AppDefinition.Instance.File.Name;
            DefaultOutputPin.Invoke();
        }

        #region Events

        public event Action DefaultOutputPin;
        #endregion Events
    }
}
