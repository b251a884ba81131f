/*
 * Shows the app definition's exceptions in their own tab, lets them gate the generate-source-code
 * button, then signals Out.
 */
using DALVIZO.AppDesigner.Contracts.DataTypes;
using System;
using System.Linq;
using System.Windows.Controls;

namespace DALVIZO.AppDesigner.WPF.Presenters
{
    public class PresentExceptions
    {
        public void In()
        {
            // With no exceptions, the tab is hidden, the list is unbound and the generate button
            // is enabled outright.
            if (AppDefinition.Instance.Exceptions.Count == 0)
            {
                MainWindow.Instance.ExceptionsListView.ItemsSource = null;
                MainWindow.Instance.ExceptionsTabItem.Visibility = System.Windows.Visibility.Collapsed;
                MainWindow.Instance.GenerateSourcecodeButton.IsEnabled = true;
            }
            else
            {
                MainWindow.Instance.ExceptionsTabItem.Visibility = System.Windows.Visibility.Visible;
                MainWindow.Instance.ExceptionsTabItem.Header = string.Format("EXCEPTIONS ({0})", AppDefinition.Instance.Exceptions.Count);
                MainWindow.Instance.ExceptionsListView.ItemsSource = AppDefinition.Instance.Exceptions;
                // &= can only disable the button: it keeps its previous state unless an
                // Error-level exception exists. Example: two warnings and no errors leave an
                // enabled button enabled.
                MainWindow.Instance.GenerateSourcecodeButton.IsEnabled &= AppDefinition.Instance.Exceptions.Count(w => w.ExceptionLevel == AppExceptionLevels.Error) == 0;
            }

            Out.Invoke();
        }

        #region Events

        public event Action Out;
        #endregion Events
    }
}
