/*
 * Appends the Initialize(object value) method of the generated AppSingleInstances class to
 * AppBuilderDefinition.Instance.FileContent, then raises DefaultOutputPin. Each step definition
 * with IsSingleInstance set is looked up in CodeClassInfos by TypeName. An Initialize call is
 * emitted only for classes that are found, not static and marked IsToInitialize.
 */
using System;
using System.Linq;

using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppBuilder.Generator.DataTypes;

namespace DALVIZO.AppBuilder.Generator.MakeSingleInstancesSteps
{
    /// <summary>
    /// Make body of region 'AppSingleInstances.Initialize' (Add lines for each single instance into the file AppBuilder.cs) ...
    /// </summary>
    public class MakeAppSingleInstancesInitialize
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
            appBuilderDefinition.FileContent.Add("\t\t#region Initialize(object value)");
            appBuilderDefinition.FileContent.Add("\t\tpublic void Initialize(object value)");
            appBuilderDefinition.FileContent.Add("\t\t{");

            // Lines follow the enumeration order of GlobalStepDefinitions.Collection.Values. That
            // is the same source used for the Configure and properties steps.
            var stepDefinitions = AppDefinition.Instance.GlobalStepDefinitions.Collection.Values
                .Where(w => w.IsSingleInstance)
                .ToList()
                ;

            foreach (var stepDefinition in stepDefinitions)
            {
                // Steps whose TypeName has no class info produce no line and no message.
                if (appBuilderDefinition.CodeClassInfos.Collection.ContainsKey(stepDefinition.TypeName) )
                {
                    var appCodeClassInfo = appBuilderDefinition.CodeClassInfos.Collection[stepDefinition.TypeName];

                    //
                    // Check for static, there's no initialize!
                    //
                    if (!appCodeClassInfo.IsStatic)
                    {
                        //
                        // Some classes doesn't implement a Initialize method ...
                        //
                        if (appCodeClassInfo.IsToInitialize)
                        {
                            // The instance is named by KeyName. For example, KeyName Cache gives
                            // "this.CacheInstance.Initialize(value);", matching the property that
                            // MakeAppSingleInstancesProperties declares.
                            appBuilderDefinition.FileContent.Add("\t\t\tthis." + stepDefinition.KeyName + "Instance.Initialize(value);");
                        }
                    }
                }
            }

            // The brace is written even when no step qualified, leaving an empty method.
            appBuilderDefinition.FileContent.Add("\t\t}");
            appBuilderDefinition.FileContent.Add("\t\t#endregion");

            // The event is raised without a null check, so a handler must be attached.
            DefaultOutputPin();
        }
    }
}
