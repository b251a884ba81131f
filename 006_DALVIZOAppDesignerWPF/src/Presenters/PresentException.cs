/*
 * Shows only the exception's Message in a modal box, then forwards the same exception through Out
 * after the box is closed.
 */
using System;
using System.Windows;

namespace DALVIZO.AppDesigner.WPF.Presenters
{
    public class PresentException
    {
        #region Methods

        public void In(Exception exception)
        {
            MessageBox.Show(exception.Message, "Exception!", MessageBoxButton.OK, MessageBoxImage.Hand);
            Out.Invoke(exception);
        }
        #endregion Methods

        #region Events

        public event Action<Exception> Out;
        #endregion Events
    }
}
