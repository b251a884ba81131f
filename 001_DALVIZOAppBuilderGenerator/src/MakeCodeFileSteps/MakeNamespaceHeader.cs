/*
 * Appends a blank line, a namespace declaration and its opening brace to the shared file content,
 * then passes control on. The namespace comes from the app settings, with a fixed fallback name
 * when that setting is null or empty. The brace opened here is closed by MakeNamespaceFooter.
 */
using DALVIZO.AppBuilder.Generator.DataTypes;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Enumerators;

namespace DALVIZO.AppBuilder.Generator.MakeCodeFileSteps
{
    public class MakeNamespaceHeader
    {
        #region Public Methods

        public void DefaultInputPin()
        {
            var tAppBuilderDefinition = AppBuilderDefinition.Instance;

            tAppBuilderDefinition.AddMessage(AppMessages.Debug, "Namespace: Make header part of code file ...");

            // The empty line separates the namespace declaration from any lines appended before
            // it.
            tAppBuilderDefinition.FileContent.Add(string.Empty);

            if (string.IsNullOrEmpty(AppDefinition.Instance.Settings.Namespace))
                tAppBuilderDefinition.FileContent.Add("namespace DALVIZO.AppDesignerGeneration4Code");
            else
                tAppBuilderDefinition.FileContent.Add("namespace " + AppDefinition.Instance.Settings.Namespace);

            tAppBuilderDefinition.FileContent.Add("{");

            DefaultOutputPin();
        }

        #endregion Public Methods

        #region Public Events

        public event System.Action DefaultOutputPin;

        #endregion Public Events
    }
}
