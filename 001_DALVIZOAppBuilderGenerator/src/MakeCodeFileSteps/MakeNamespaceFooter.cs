/*
 * Appends the closing brace of the namespace block to the shared file content and passes control
 * on. Since content is only appended, it must run after MakeNamespaceHeader and after everything
 * meant to sit inside the namespace.
 */
using DALVIZO.AppBuilder.Generator.DataTypes;
using DALVIZO.AppDesigner.Contracts.Enumerators;

namespace DALVIZO.AppBuilder.Generator.MakeCodeFileSteps
{
    public class MakeNamespaceFooter
    {
        #region Public Methods

        public void DefaultInputPin()
        {
            var tAppBuilderDefinition = AppBuilderDefinition.Instance;

            tAppBuilderDefinition.AddMessage(AppMessages.Debug, "Namespace: Make footer part of code file ...");

            AppBuilderDefinition.Instance.FileContent.Add("}");

            DefaultOutputPin();
        }

        #endregion Public Methods

        #region Public Events

        public event System.Action DefaultOutputPin;

        #endregion Public Events
    }
}
