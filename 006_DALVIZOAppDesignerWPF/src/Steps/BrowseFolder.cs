using System;
using Microsoft.Win32;

namespace DALVIZO.AppDesigner.WPF.Steps
{
    /// <summary>
    /// Lets the user pick a folder, starting at the given one. The chosen folder is sent on; when
    /// the user cancels, nothing is sent.
    /// </summary>
    public class BrowseFolder
    {
        public event Action<string> DefaultOutputPin;

        public void DefaultInputPin(string startFolder)
        {
            var dialog = new OpenFolderDialog
            {
                Title = "Select folder",
                InitialDirectory = startFolder
            };

            if (dialog.ShowDialog(MainWindow.Instance) == true)
                DefaultOutputPin(dialog.FolderName);
        }
    }
}
