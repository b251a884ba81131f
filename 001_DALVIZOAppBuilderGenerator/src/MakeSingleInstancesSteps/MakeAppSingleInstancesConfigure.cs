/*
 * Appends the Configure(object value) method of the generated AppSingleInstances class to
 * AppBuilderDefinition.Instance.FileContent, then raises DefaultOutputPin. For each step
 * definition with IsSingleInstance set, it looks up the step's class info in CodeClassInfos by
 * TypeName. A Configure call is written only for classes that are found, not static and flagged
 * IsToConfigure.
 */
using System;
using System.Linq;

using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppBuilder.Generator.DataTypes;

namespace DALVIZO.AppBuilder.Generator.MakeSingleInstancesSteps
{
    /// <summary>
    /// Make body of region 'AppSingleInstances.Configure' (Add lines for each single instance into the file AppBuilder.cs) ...
    /// </summary>
    public class MakeAppSingleInstancesConfigure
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

            appBuilderDefinition.FileContent.Add(string.Empty);
            appBuilderDefinition.FileContent.Add("\t\t#region Configure(object value)");
            appBuilderDefinition.FileContent.Add("\t\tpublic void Configure(object value)");
            appBuilderDefinition.FileContent.Add("\t\t{");

            // The ordering of the call lines is the enumeration order of the Values of
            // GlobalStepDefinitions.Collection.
            var stepDefinitions = AppDefinition.Instance.GlobalStepDefinitions.Collection.Values
                .Where(w => w.IsSingleInstance)
                .ToList()
                ;

            foreach (var stepDefinition in stepDefinitions)
            {
                // A step whose TypeName has no class info is skipped without a message here. The
                // properties step logs a warning for that case.
                if ( appBuilderDefinition.CodeClassInfos.Collection.ContainsKey(stepDefinition.TypeName) )
                {
                    var appCodeClassInfo = appBuilderDefinition.CodeClassInfos.Collection[stepDefinition.TypeName];
                    
                    //
                    // Check for static, there's no configure!
                    //
                    if (!appCodeClassInfo.IsStatic)
                    {
                        //
                        // Some classes doesn't implement a Configure method ...
                        //
                        if (appCodeClassInfo.IsToConfigure)
                        {
                            // The instance name uses KeyName, not TypeName, matching the KeyName +
                            // "Instance" property from MakeAppSingleInstancesProperties. For
                            // example, KeyName Logger gives
                            // "this.LoggerInstance.Configure(value);".
                            appBuilderDefinition.FileContent.Add("\t\t\tthis." + stepDefinition.KeyName + "Instance.Configure(value);");
                        }
                    }
                }
            }

            // The method closes even when no line was written, giving an empty body.
            appBuilderDefinition.FileContent.Add("\t\t}");
            appBuilderDefinition.FileContent.Add("\t\t#endregion");

            // The event is raised without a null check, so a handler must be attached.
            DefaultOutputPin();
        }
    }
}
