/*
 * Appends the lines of a generated BuildApp(object configureArg, object initializeArg) method to
 * the shared line list AppBuilderDefinition.Instance.FileContent, then raises DefaultOutputPin to
 * pass control to the next step. The emitted body calls BuildInstances, BuildFlows, Configure and
 * Initialize in that fixed order.
 */
using System;

using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppBuilder.Generator.DataTypes;
using DALVIZO.AppDesigner.Contracts.Enumerators;

namespace DALVIZO.AppBuilder.Generator.MakeAppBuilderSteps
{
    /// <summary>
    /// Make region 'AppBuilder.BuildApp' (Add lines for each instance into the file AppBuilder.cs) ...
    /// </summary>
    public class MakeAppBuilderBuildApp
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

            appBuilderDefinition.AddMessage(AppMessages.Debug, "AppBuilder: Make BuildApp method ...");

            // The blank line separates this region from the text the previous step appended.
            appBuilderDefinition.FileContent.Add(string.Empty);
            appBuilderDefinition.FileContent.Add("\t\t#region BuildApp");
            appBuilderDefinition.FileContent.Add("\t\tpublic void BuildApp(object configureArg, object initializeArg)");
            appBuilderDefinition.FileContent.Add("\t\t{");
            appBuilderDefinition.FileContent.Add("\t\t\tthis.BuildInstances();");
            appBuilderDefinition.FileContent.Add("\t\t\tthis.BuildFlows();");
            // configureArg goes only to Configure and initializeArg only to Initialize.
            appBuilderDefinition.FileContent.Add("\t\t\tthis.Configure(configureArg);");
            appBuilderDefinition.FileContent.Add("\t\t\tthis.Initialize(initializeArg);");
            appBuilderDefinition.FileContent.Add("\t\t}");
            appBuilderDefinition.FileContent.Add("\t\t#endregion");

            // The event is invoked with no null check, so a handler must be attached before
            // DefaultInputPin runs, or the call throws NullReferenceException.
            DefaultOutputPin();
        }
    }
}
