/*
 * Appends one auto-property per single-instance step to the body of the generated
 * AppSingleInstances class in AppBuilderDefinition.Instance.FileContent, then raises
 * DefaultOutputPin. Each step definition with IsSingleInstance set is resolved through
 * CodeClassInfos by TypeName. Its ClassName becomes the property type and KeyName + "Instance" the
 * property name. The Configure and Initialize steps refer to these property names.
 */
using System;
using System.Linq;

using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppBuilder.Generator.DataTypes;
using DALVIZO.AppDesigner.Contracts.Enumerators;

namespace DALVIZO.AppBuilder.Generator.MakeSingleInstancesSteps
{
    /// <summary>
    /// Make properties of region 'AppSingleInstances' (Add lines for properties into the file AppSingleInstances.cs) ...
    /// </summary>
    public class MakeAppSingleInstancesProperties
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
            // The doubled braces are escapes. For example, ("LogService", "LoggerInstance") gives
            // "public LogService LoggerInstance { get; set; }".
            const string propertyCode = "\t\tpublic {0} {1} {{ get; set; }}";

            var appBuilderDefinition = AppBuilderDefinition.Instance;

            appBuilderDefinition.AddMessage(AppMessages.Debug, "AppSingleInstance: Make properties ...");

            var stepDefinitions = AppDefinition.Instance.GlobalStepDefinitions.Collection.Values
                .Where(w => w.IsSingleInstance)
                .ToList()
                ;

            foreach (var stepDefinition in stepDefinitions)
            {
                // The lookup is by TypeName, while the property name comes from KeyName.
                if (appBuilderDefinition.CodeClassInfos.Collection.ContainsKey(stepDefinition.TypeName) )
                {
                    var appCodeClassInfo = appBuilderDefinition.CodeClassInfos.Collection[stepDefinition.TypeName];

                    // A prepared instance whose class info is an interface gets a property through
                    // this branch, with no IsStatic check.
                    if (stepDefinition.IsPreparedInstance && appCodeClassInfo.IsInterface)
                    {
                        appBuilderDefinition.FileContent.Add(string.Format(propertyCode, appCodeClassInfo.ClassName, stepDefinition.KeyName + "Instance"));
                    }
                    else if (!appCodeClassInfo.IsStatic)
                    {
                        appBuilderDefinition.FileContent.Add(string.Format(propertyCode, appCodeClassInfo.ClassName, stepDefinition.KeyName + "Instance"));
                    }

                }
                else
                {
                    // An unresolved TypeName only logs a warning, and the loop continues. The
                    // Configure and Initialize steps skip the same steps without a message.
                    appBuilderDefinition.AddMessage(AppMessages.Warning, "MakeAppSingleInstanceProperties: Single step class with name '{0}' can't be found within assemblies!", stepDefinition.TypeName);
                }
            }

            // No region markers or blank lines are written here. This step only adds property
            // lines between the header and the later method steps.
            DefaultOutputPin();
        }
    }
}
