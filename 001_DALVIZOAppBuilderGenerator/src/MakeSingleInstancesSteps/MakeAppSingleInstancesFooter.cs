using System;

using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppBuilder.Generator.DataTypes;
using DALVIZO.AppDesigner.Contracts.Enumerators;

namespace DALVIZO.AppBuilder.Generator.MakeSingleInstancesSteps
{
    /// <summary>
    /// Make footer of region 'AppSingleInstances' (Add lines for footer into the file AppSingleInstances.cs) ...
    /// </summary>
    public class MakeAppSingleInstancesFooter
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
            // Closes the AppSingleInstances class opened by the header step; the two tab levels
            // must match that header.
            var appBuilderDefinition = AppBuilderDefinition.Instance;

            appBuilderDefinition.AddMessage(AppMessages.Debug, "AppSingleInstances: Make footer ...");

            appBuilderDefinition.FileContent.Add("\t}");
            appBuilderDefinition.FileContent.Add("\t#endregion");
            // Trailing blank line separates this class from whatever the next step appends.
            appBuilderDefinition.FileContent.Add(string.Empty);

            DefaultOutputPin();
        }
    }
}
