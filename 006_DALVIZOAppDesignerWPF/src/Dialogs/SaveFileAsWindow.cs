using System;
using System.IO;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using Microsoft.Win32;

namespace DALVIZO.AppDesigner.WPF.Dialogs
{
    /// <summary>
    /// Asks for the name to save the design file under and sets it as the file name. When the user
    /// cancels, the name stays and nothing is sent.
    /// </summary>
    public class SaveFileAsWindow
    {
        public event Action DefaultOutputPin;

        public void DefaultInputPin()
        {
            var dialog = new SaveFileDialog
            {
                Title = "Save file as",
                Filter = "DALVIZO files (*.dalvizo)|*.dalvizo",
                DefaultExt = ".dalvizo",
                AddExtension = true,
                OverwritePrompt = true,
                FileName = Path.GetFileName(AppDefinition.Instance.File.Name)
            };

            if (dialog.ShowDialog(MainWindow.Instance) == true)
            {
                AppDefinition.Instance.File.Name = dialog.FileName;
                DefaultOutputPin();
            }
        }
    }
}
