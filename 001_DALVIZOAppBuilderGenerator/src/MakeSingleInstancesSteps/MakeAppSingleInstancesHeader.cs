using System;

using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppBuilder.Generator.DataTypes;
using DALVIZO.AppDesigner.Contracts.Enumerators;

namespace DALVIZO.AppBuilder.Generator.MakeSingleInstancesSteps
{
    /// <summary>
    /// Make header of region 'AppSingleInstances' (Add lines for header into the file AppSingleInstances.cs) ...
    /// </summary>

    public class MakeAppSingleInstancesHeader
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
            // Opens the AppSingleInstances class; every brace opened here is closed only by the
            // footer step.
            var appBuilderDefinition = AppBuilderDefinition.Instance;

            appBuilderDefinition.AddMessage(AppMessages.Debug, "AppSingleInstances: Make header ...");

            // Leading blank line separates this class from the previous generated content.
            appBuilderDefinition.FileContent.Add(string.Empty);
            appBuilderDefinition.FileContent.Add("\t#region AppSingleInstances");
            appBuilderDefinition.FileContent.Add("\tpublic class AppSingleInstances");
            appBuilderDefinition.FileContent.Add("\t{");

            DefaultOutputPin();
        }
    }
}
