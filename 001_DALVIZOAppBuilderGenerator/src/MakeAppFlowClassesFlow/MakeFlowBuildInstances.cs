/*
 * Writes a generated BuildInstances(AppBuilder appBuilder) method into the shared FileContent
 * list, then raises DefaultOutputPin with the same container. The body is filled in a fixed order.
 * First come the code class fields, which are either taken from appBuilder.SingleInstances or
 * created with new, while prepared ones are left out. Next, the pattern fields are created, using
 * the generic base type or the Switch's own type. Last, BuildInstances(appBuilder) is called on
 * each sub flow and then on each wrapper. A debug message is logged for each field handled.
 */
namespace DALVIZO.AppBuilder.Generator.MakeAppFlowClassesFlow
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using DALVIZO.AppBuilder.Generator.DataTypes;
    using DALVIZO.AppBuilder.Generator.FlowClassParts;
    using DALVIZO.AppBuilder.Generator.Helpers;
    using DALVIZO.AppDesigner.Contracts.DataTypes;
    using DALVIZO.AppDesigner.Contracts.Enumerators;

    public class MakeFlowBuildInstances
    {
        public void DefaultInputPin(AppFlowClassContainer flowClassContainer)
        {
            AppBuilderDefinition appBuilderDefinition = AppBuilderDefinition.Instance;
            IList<string> fileContent = appBuilderDefinition.FileContent;

            // Make BuildInstances() ...
            fileContent.Add("\t\t#region Build Instances(AppBuilder)");
            fileContent.Add("\t\tpublic void BuildInstances(AppBuilder appBuilder)");
            fileContent.Add("\t\t{");

            foreach (KeyValuePair<AppFlowMapItem, AppCodeClassInfo> field in flowClassContainer.CodeClassFields.Collection)
            {
                // The single-instance check comes first, so a field flagged both single and
                // prepared still gets the SingleInstances line. For a key name Logger the right
                // side is "appBuilder.SingleInstances.LoggerInstance".
                if (field.Key.IsSingleInstance)
                {
                    appBuilderDefinition.AddMessage(
                        AppMessages.Debug,
                        string.Format("Flow class '{0}': Make build instance of code class field '{1}' by taking instance from single instances.",
                        flowClassContainer.FlowClassName, field.Key.ToInstanceNameString()));

                    fileContent.Add("\t\t\tthis." + field.Key.ToInstanceNameString() + " = appBuilder.SingleInstances." + field.Key.KeyName + "Instance;");
                }
                else if (!field.Key.IsPreparedInstance)
                {
                    // Fields flagged as prepared instances pass neither branch and get no line.
                    // The remaining fields are created with the code class's parameterless
                    // constructor.
                    appBuilderDefinition.AddMessage(
                        AppMessages.Debug,
                        string.Format("Flow class '{0}': Make build instance of code class field '{1}'.",
                        flowClassContainer.FlowClassName, field.Key.ToInstanceNameString()));

                    fileContent.Add("\t\t\tthis." + field.Key.ToInstanceNameString() + " = new " + field.Value.ClassName + "();");
                }
            }

            foreach (AppFlowMapItem flowMapItem in flowClassContainer.PatternClassFields.Collection)
            {
                appBuilderDefinition.AddMessage(
                    AppMessages.Debug,
                    string.Format("Flow class '{0}': Make build instance of pattern class field '{1}'.",
                    flowClassContainer.FlowClassName, flowMapItem.ToPatternInstanceNameString()));

                // Only Switch creates its own implemented type; every other listed pattern uses
                // the generic base type, and unlisted patterns get no line.
                switch (flowMapItem.Pattern)
                {
                    case DALVIZO.AppDesigner.Contracts.Enumerators.Patterns.ConvertToTrigger:
                        MakeFlowBuildInstances.DoMakeFlowBuildInstancesForGenericPattern(fileContent, flowClassContainer, flowMapItem);
                        break;
                    case DALVIZO.AppDesigner.Contracts.Enumerators.Patterns.Synchronizer:
                        MakeFlowBuildInstances.DoMakeFlowBuildInstancesForGenericPattern(fileContent, flowClassContainer, flowMapItem);
                        break;
                    case DALVIZO.AppDesigner.Contracts.Enumerators.Patterns.Switch:
                        MakeFlowBuildInstances.DoMakeFlowBuildInstancesForImplementedPattern(fileContent, flowMapItem);
                        break;
                    case DALVIZO.AppDesigner.Contracts.Enumerators.Patterns.TaskAsynchronizer:
                        MakeFlowBuildInstances.DoMakeFlowBuildInstancesForGenericPattern(fileContent, flowClassContainer, flowMapItem);
                        break;
                    case DALVIZO.AppDesigner.Contracts.Enumerators.Patterns.Terminator:
                        MakeFlowBuildInstances.DoMakeFlowBuildInstancesForGenericPattern(fileContent, flowClassContainer, flowMapItem);
                        break;
                    case DALVIZO.AppDesigner.Contracts.Enumerators.Patterns.ThreadAsynchronizer:
                        MakeFlowBuildInstances.DoMakeFlowBuildInstancesForGenericPattern(fileContent, flowClassContainer, flowMapItem);
                        break;
                }
            }

            foreach (AppFlowMapItem flowMapItem in flowClassContainer.FlowClassFields.Collection)
            {
                appBuilderDefinition.AddMessage(
                    AppMessages.Debug,
                    string.Format("Flow class '{0}': Make build instance call of sub flow '{1}'.",
                    flowClassContainer.FlowClassName, flowMapItem.ToInstanceNameString()));

                // Sub flows create their own inner instances when their generated BuildInstances
                // receives the same appBuilder.
                fileContent.Add("\t\t\tthis." + flowMapItem.ToInstanceNameString() + ".BuildInstances(appBuilder);");
            }

            foreach (KeyValuePair<AppFlowMapItem, AppCodeClassInfo> field in flowClassContainer.WrapperClassFields.Collection)
            {
                appBuilderDefinition.AddMessage(
                    AppMessages.Debug,
                    string.Format("Flow class '{0}': Make build instance of wrapper class field '{1}'.",
                    flowClassContainer.FlowClassName, field.Key.ToWrapperInstanceNameString()));

                // Wrapper instances are handed the same appBuilder so they can build their own
                // instances.
                fileContent.Add("\t\t\tthis." + field.Key.ToWrapperInstanceNameString() + ".BuildInstances(appBuilder);");
            }

            fileContent.Add("\t\t}");
            fileContent.Add("\t\t#endregion");
            fileContent.Add(string.Empty);

            // Invoke default output pin.
            this.DefaultOutputPin(flowClassContainer);
        }

        public event Action<AppFlowClassContainer> DefaultOutputPin;

        /// <summary>
        /// Creates a pattern instance from its base type. When the pattern's input pin has no
        /// argument infos, the base type is used as is. Otherwise the argument expression becomes
        /// its type arguments, so "int, string" gives "Base&lt;int, string&gt;(...)". The
        /// constructor parameter string is used in both cases.
        /// </summary>
        private static void DoMakeFlowBuildInstancesForGenericPattern(
            IList<string> fileContent,
            AppFlowClassContainer flowClassContainer, AppFlowMapItem flowMapItem)
        {
            AppCodeClassArgInfos patternClassInputPinArgInfos = flowClassContainer.PatternClassFields.GetPatternClassInputPinArgInfos(flowMapItem);

            if (patternClassInputPinArgInfos.Collection.Count == 0)
            {
                // Make BuildInstance() for patterns.
                fileContent.Add("\t\t\tthis." + flowMapItem.ToPatternInstanceNameString() + " = new " + flowMapItem.ToPatternBaseTypeString() + "(" + flowMapItem.ToPatternBaseTypeCtorParameterString() + ");");
            }
            else
            {
                // Make BuildInstance() for patterns.
                fileContent.Add("\t\t\tthis." + flowMapItem.ToPatternInstanceNameString() + " = new " + flowMapItem.ToPatternBaseTypeString() + "<" + patternClassInputPinArgInfos.ToArgExpression() + ">(" + flowMapItem.ToPatternBaseTypeCtorParameterString() + ");");
            }
        }

        /// <summary>
        /// A Switch instance is created from its own pattern type with no constructor arguments.
        /// </summary>
        private static void DoMakeFlowBuildInstancesForImplementedPattern(IList<string> fileContent, AppFlowMapItem flowMapItem)
        {
            // Make BuildInstance() for patterns.
            fileContent.Add("\t\t\tthis." + flowMapItem.ToPatternInstanceNameString() + " = new " + flowMapItem.ToPatternTypeString() + "();");
        }
    }
}
