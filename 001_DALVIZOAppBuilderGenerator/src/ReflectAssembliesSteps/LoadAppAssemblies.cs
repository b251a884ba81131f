/*
 * Loads every .dll under the configured bin folder, including its subfolders, into the shared
 * assemblies collection. The folder is resolved against the app definition file's folder. Files
 * that are not .NET assemblies are logged and removed again. Control passes on only when at least
 * one assembly is loaded; a missing setting, a missing folder or an empty result ends the chain
 * here with an error message.
 */
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Enumerators;
using System;
using System.IO;
using DALVIZO.AppBuilder.Generator.DataTypes;

namespace DALVIZO.AppBuilder.Generator.ReflectAssembliesSteps
{
    public class LoadAppAssemblies
    {
        #region Public Methods

        public void DefaultInputPin()
        {
            var tAppDefinitionFolder = Path.GetDirectoryName(AppDefinition.Instance.File.Name);
            var tAppBuilderDefinition = AppBuilderDefinition.Instance;
            if (!string.IsNullOrEmpty(AppDefinition.Instance.Settings.BinFolder))
            {
                var tBinFolder = AppDefinition.Instance.Settings.BinFolder;
                // A relative BinFolder is taken from the definition file's folder; a rooted
                // BinFolder is returned unchanged by Path.Combine.
                var tPath = Path.Combine(tAppDefinitionFolder, tBinFolder);
                var tAbsolutPath = Path.GetFullPath(tPath);

                if (!Directory.Exists(tAbsolutPath))
                {
                    tAppBuilderDefinition.AddMessage(AppMessages.Error, "Folder '{0}' of app libraries does NOT exist! Abort ...", tAbsolutPath);
                }
                else
                {
                    var tDirectoryInfo = new DirectoryInfo(tAbsolutPath);

                    // AllDirectories makes the search include every subfolder.
                    foreach (var tFileInfo in tDirectoryInfo.GetFiles("*.dll", SearchOption.AllDirectories))
                    {
                        tAppBuilderDefinition.AddMessage(AppMessages.Debug, "Assembly with name '{0}' found.", tFileInfo.Name);
                        
                        // Only BadImageFormatException is caught; any other exception from loading
                        // leaves this method and stops the loop.
                        try
                        {
                            tAppBuilderDefinition.Assemblies.AddAppAssembly(tFileInfo);
                        }
                        catch (BadImageFormatException)
                        {
                            tAppBuilderDefinition.AddMessage(AppMessages.Debug, "Assembly '{0}' ignored because it's no .NET assembly.", tFileInfo.Name);
                            // The file is also passed to RemoveAppAssembly, so a non-.NET file
                            // does not stay in the collection.
                            tAppBuilderDefinition.Assemblies.RemoveAppAssembly(tFileInfo);
                        }
                    }

                    // Zero loaded assemblies stops the chain, because the reflection steps after
                    // this need at least one.
                    if (tAppBuilderDefinition.Assemblies.Collection.Count == 0) tAppBuilderDefinition.AddMessage(AppMessages.Error, "Code generation failed because of missing assemblies!");
                    else DefaultOutputPin();
                }
            }
            else tAppBuilderDefinition.AddMessage(AppMessages.Error, "Code generation failed because of missing bin folder parameter!");
        }

        #endregion Public Methods

        #region Public Events

        public event System.Action DefaultOutputPin;

        #endregion Public Events
    }
}
