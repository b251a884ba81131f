/*
 * Turns the bin and code folder settings into absolute paths and emits each one on
 * DefaultOutputPin. A relative setting is resolved against the directory of the loaded application
 * file. An empty setting falls back to the C:\ root.
 */
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using System;

namespace DALVIZO.AppDesigner.WPF.Senders
{
    public class SendAsString
    {
        public event Action<string> DefaultOutputPin;

        #region SendAsString

        public void BinFolderInputPin()
        {
            var basePath = GetBasePath();
            var binFolder = (!string.IsNullOrEmpty(AppDefinition.Instance.Settings.BinFolder) ? AppDefinition.Instance.Settings.BinFolder : @"C:\");
            // Example: with file D:\Proj\app.xml and BinFolder ..\bin, Combine gives
            // D:\Proj\..\bin and GetFullPath turns it into D:\bin. A rooted BinFolder makes
            // Combine ignore basePath.
            var fullBinFolder = System.IO.Path.GetFullPath(System.IO.Path.Combine(basePath, binFolder));
            this.DefaultOutputPin(fullBinFolder);
        }
        public void CodeFolderInputPin()
        {
            var basePath = GetBasePath();
            var codeFolder = (!string.IsNullOrEmpty(AppDefinition.Instance.Settings.CodeFolder) ? AppDefinition.Instance.Settings.CodeFolder : @"C:\");
            var fullCodeFolder = System.IO.Path.GetFullPath(System.IO.Path.Combine(basePath, codeFolder));
            this.DefaultOutputPin(fullCodeFolder);
        }
        private static string GetBasePath()
        {
            // With no file name the base path is empty, so GetFullPath resolves a relative folder
            // against the process's current directory.
            if (string.IsNullOrEmpty(AppDefinition.Instance.File.Name))
                return string.Empty;
            else
                return System.IO.Path.GetDirectoryName(AppDefinition.Instance.File.Name);
        }

        #endregion
    }
}
