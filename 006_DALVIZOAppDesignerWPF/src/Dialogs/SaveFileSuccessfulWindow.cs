using System;
using System.Windows;
using DALVIZO.AppDesigner.Contracts.DataTypes;

namespace DALVIZO.AppDesigner.WPF.Dialogs
{
    /// <summary>
    /// Tells the user that the design file was saved, and sends on when the message is closed.
    /// </summary>
    public class SaveFileSuccessfulWindow
    {
        public event Action DefaultOutputPin;

        public void DefaultInputPin()
        {
            var result = MessageBox.Show(MainWindow.Instance, $"The file '{AppDefinition.Instance.File.Name}' was saved.", "Save file", MessageBoxButton.OK, MessageBoxImage.Information);

            if (result == MessageBoxResult.OK)
                DefaultOutputPin();
        }
    }
}
