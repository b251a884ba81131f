using System;
using Microsoft.Win32;

namespace DALVIZO.AppDesigner.WPF.Dialogs
{
    /// <summary>
    /// Asks for a design file to open. The chosen path is sent on; when the user cancels, nothing
    /// is sent.
    /// </summary>
    public class OpenFileWindow
    {
        public event Action<string> DefaultOutputPin;

        public void DefaultInputPin()
        {
            var dialog = new OpenFileDialog
            {
                Title = "Open file",
                Filter = "DALVIZO files (*.dalvizo)|*.dalvizo",
                DefaultExt = ".dalvizo",
                CheckFileExists = true
            };

            if (dialog.ShowDialog(MainWindow.Instance) == true)
                DefaultOutputPin(dialog.FileName);
        }
    }
}
