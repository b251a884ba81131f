/*
 * Writes the lines gathered in AppBuilderDefinition.Instance.FileContent to a .cs file. The file
 * is named after the app definition file and placed in the code folder from the app settings,
 * resolved against the definition file's folder. A missing setting or a missing folder only adds
 * error messages. In every case control passes on through DefaultOutputPin, and the closing note
 * depends on whether any error messages exist so far.
 */
using System;
using DALVIZO.AppBuilder.Generator.DataTypes;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Enumerators;
using System.IO;
using System.Linq;

namespace DALVIZO.AppBuilder.Generator.MakeCodeFileSteps
{
    public class MakeFile
    {
        #region Public Methods

        public void DefaultInputPin()
        {
            var tAppBuilderDefinition = AppBuilderDefinition.Instance;

            var tAppDefinition = AppDefinition.Instance;

            // Get app folder
            var tAppFolder = Path.GetDirectoryName(AppDefinition.Instance.File.Name);

            if (!string.IsNullOrEmpty(tAppDefinition.Settings.CodeFolder))
            {
                // Example: a definition file C:\apps\demo.app with CodeFolder "..\src" gives
                // C:\apps\..\src, which GetFullPath normalizes to C:\apps\src. If CodeFolder is
                // itself rooted, Path.Combine returns it unchanged.
                var tPath = Path.Combine(tAppFolder, tAppDefinition.Settings.CodeFolder);
                var tAbsolutPath = Path.GetFullPath(tPath);

                // The file takes the definition file's base name with a .cs extension, so demo.app
                // yields demo.cs.
                var tFileName = Path.GetFileNameWithoutExtension(AppDefinition.Instance.File.Name) + ".cs";

                tAppBuilderDefinition.AddMessage(AppMessages.Debug, "Start writing code file ...");
                tAppBuilderDefinition.AddMessage(AppMessages.Debug, "Folder: '{0}'", tAbsolutPath);
                tAppBuilderDefinition.AddMessage(AppMessages.Debug, "File name: '{0}'", tFileName);

                // The folder is not created here; it must already exist, otherwise nothing is
                // written.
                if (!Directory.Exists(tAbsolutPath))
                {
                    tAppBuilderDefinition.AddMessage(AppMessages.Error, "Code folder '{0}' is not valid! Can't create sourcecode ...", tAbsolutPath);
                    tAppBuilderDefinition.AddMessage(AppMessages.Error, "Writing code file aborted ...");
                }
                else
                {
                    var tFullFileName = Path.Combine(tAbsolutPath, tFileName);

                    // WriteAllLines creates the file or overwrites an existing one with exactly
                    // the gathered lines.
                    File.WriteAllLines(tFullFileName, AppBuilderDefinition.Instance.FileContent.ToArray());

                    // The check covers every message logged so far, including errors from earlier
                    // steps, so a file can be written and still be reported as possibly invalid.
                    if (tAppBuilderDefinition.Messages.Count(w => w.MessageLevel == AppMessages.Error) == 0)
                    {
                        tAppBuilderDefinition.AddMessage(AppMessages.Debug, "Finished writing code file.");
                    }
                    else
                    {
                        tAppBuilderDefinition.AddMessage(AppMessages.Error, "Finished writing code file. But the result my be invalid because of some errors ...");
                    }

                    tAppBuilderDefinition.AddMessage(AppMessages.Debug, "---------------------------");
                }
            }
            else tAppBuilderDefinition.AddMessage(AppMessages.Error, "Writing code file failed because of missing code folder parameter!");

            // Reached on every path, including the error ones, so the chain continues after a
            // failed write.
            DefaultOutputPin();
        }

        #endregion Public Methods

        #region Public Events

        public event System.Action DefaultOutputPin;

        #endregion Public Events
    }
}
