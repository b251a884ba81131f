/*
 * Appends the single line "using System;" to the shared file content and passes control on.
 * Because content is only appended, this must run before the namespace header for the directive to
 * land at the top of the generated file.
 */
using DALVIZO.AppBuilder.Generator.DataTypes;
using DALVIZO.AppDesigner.Contracts.Enumerators;

namespace DALVIZO.AppBuilder.Generator.MakeCodeFileSteps
{
    public class MakeUsings
    {
        #region Public Methods

        public void DefaultInputPin()
        {
            var tAppBuilderDefinition = AppBuilderDefinition.Instance;

            tAppBuilderDefinition.AddMessage(AppMessages.Debug, "Usings: Make part of code file ...");

            AppBuilderDefinition.Instance.FileContent.Add("using System;");

            DefaultOutputPin();
        }

        #endregion Public Methods

        #region Public Events

        public event System.Action DefaultOutputPin;

        #endregion Public Events
    }
}
