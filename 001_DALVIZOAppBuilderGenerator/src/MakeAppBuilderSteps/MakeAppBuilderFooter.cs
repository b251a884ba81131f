using System;

using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppBuilder.Generator.DataTypes;
using DALVIZO.AppDesigner.Contracts.Enumerators;

namespace DALVIZO.AppBuilder.Generator.MakeAppBuilderSteps
{
    /// <summary>
    /// Make footer of region 'AppBuilder' (Add lines for footer into the file AppBuilder.cs) ...
    /// </summary>
    public class MakeAppBuilderFooter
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
            // Closes the AppBuilder class opened by the header step.
            var appBuilderDefinition = AppBuilderDefinition.Instance;

            appBuilderDefinition.AddMessage(AppMessages.Debug, "AppBuilder: Make footer ...");

            // Inside namespace DALVIZO.AppBuilder
            appBuilderDefinition.FileContent.Add("\t}");
            appBuilderDefinition.FileContent.Add("\t#endregion");

            DefaultOutputPin();
        }
    }
}
