/*
 * Opens the generated AppBuilder class by appending its region marker, a doc comment and the class
 * declaration to AppBuilderDefinition.Instance.FileContent, then raises DefaultOutputPin. The doc
 * comment records the name of the source file from AppDefinition.Instance.File and the version of
 * the process's entry assembly.
 */
using System;

using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppBuilder.Generator.DataTypes;
using System.Reflection;
using DALVIZO.AppDesigner.Contracts.Enumerators;

namespace DALVIZO.AppBuilder.Generator.MakeAppBuilderSteps
{
    /// <summary>
    /// Make header of region 'AppBuilder' (Add lines for header into the file AppBuilder.cs) ...
    /// </summary>
    public class MakeAppBuilderHeader
    {
        #region DefaultOutputPin
        /// <summary>
        /// Event: DefaultOutputPin
        /// </summary>
        public event Action DefaultOutputPin;
        #endregion

        /// <summary>
        /// Method: DefaultInputPin
        /// </summary>
        public void DefaultInputPin()
        {
            var appBuilderDefinition = AppBuilderDefinition.Instance;

            // GetEntryAssembly returns the process's startup assembly. The version written is that
            // of the running application, not necessarily the assembly holding this class.
            Assembly executingAssemblies = Assembly.GetEntryAssembly();
            Version ver = executingAssemblies.GetName().Version;

            appBuilderDefinition.AddMessage(AppMessages.Debug, "AppBuilder: Make header ...");

            appBuilderDefinition.FileContent.Add("\t#region AppBuilder");
            appBuilderDefinition.FileContent.Add("\t/// <summary>");
            // Only File.Name is written into the doc comment.
            appBuilderDefinition.FileContent.Add("\t/// DALVIZO file: " + AppDefinition.Instance.File.Name);
            appBuilderDefinition.FileContent.Add("\t/// DALVIZO.AppDesigner version: " + ver.ToString());
            appBuilderDefinition.FileContent.Add("\t/// </summary>");
            appBuilderDefinition.FileContent.Add("\tpublic class AppBuilder");
            // The brace stays unmatched here. MakeAppBuilderFooter later appends the closing "\t}"
            // and "\t#endregion" for this class.
            appBuilderDefinition.FileContent.Add("\t{");

            DefaultOutputPin();
        }
    }
}
