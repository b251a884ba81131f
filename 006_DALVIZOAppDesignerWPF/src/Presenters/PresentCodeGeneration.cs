/*
 * Fills the code generation settings panel from the app definition, then signals Out. The file
 * name decides the mode. With no name, the folder boxes show a prompt and the folder controls are
 * disabled; with a name, they show the stored settings and are enabled.
 */
using System;
using System.Windows.Controls;
using DALVIZO.AppDesigner.Contracts.DataTypes;

namespace DALVIZO.AppDesigner.WPF.Presenters
{
    public class PresentCodeGeneration
    {
        /// <summary>
        /// Toggles only the five folder-related controls; the namespace box is not among them.
        /// </summary>
        private static void SetMainWindowControlsIsEnabled(bool value)
        {
            MainWindow.Instance.BinFolderTextBox.IsEnabled = value;
            MainWindow.Instance.BinFolderBrowseButton.IsEnabled = value;
            MainWindow.Instance.BinIncludeSubFolderCheckBox.IsEnabled = value;
            MainWindow.Instance.CodeFolderTextBox.IsEnabled = value;
            MainWindow.Instance.CodeFolderBrowseButton.IsEnabled = value;
        }
        #region Methods

        public void In()
        {
            if (string.IsNullOrEmpty(AppDefinition.Instance.File.Name))
            {
                MainWindow.Instance.BinFolderTextBox.Text = "Save dalvizo file first to enable this setting...";
                MainWindow.Instance.CodeFolderTextBox.Text = "Save dalvizo file first to enable this setting...";
                SetMainWindowControlsIsEnabled(false);
            }
            else
            {
                MainWindow.Instance.BinFolderTextBox.Text = AppDefinition.Instance.Settings.BinFolder;
                MainWindow.Instance.BinIncludeSubFolderCheckBox.IsChecked = AppDefinition.Instance.Settings.BinIncludeSubFolder;
                MainWindow.Instance.CodeFolderTextBox.Text = AppDefinition.Instance.Settings.CodeFolder;
                SetMainWindowControlsIsEnabled(true);
            }

            // The namespace box is filled from the settings whether or not the file has a name.
            MainWindow.Instance.NamespaceTextBox.Text = AppDefinition.Instance.Settings.Namespace;

            Out.Invoke();
        }


        #endregion Methods

        #region Events

        public event Action Out;
        #endregion Events
    }
}
