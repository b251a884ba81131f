/*
 * Emits a BuildInstances(AppBuilder) method into the generated file. For each global step
 * definition marked single-instance whose type has a resolved code class, it writes one line
 * creating an instance into a field named after the step's key. Steps without a resolved class add
 * an error message, but the method's braces and region are still closed.
 */
using DALVIZO.AppBuilder.Generator.DataTypes;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Enumerators;
using System;
using System.Linq;

namespace DALVIZO.AppBuilder.Generator.MakeSingleInstancesSteps
{
    public class MakeAppSingleInstancesBuildInstances
    {
        public void DefaultInputPin()
        {
            var tAppBuilderDefinition = AppBuilderDefinition.Instance;

            tAppBuilderDefinition.FileContent.Add(string.Empty);
            // The two tab characters indent the generated member two levels, inside the namespace
            // and the class.
            tAppBuilderDefinition.FileContent.Add("\t\t#region BuildInstances(AppBuilder)");
            tAppBuilderDefinition.FileContent.Add("\t\tpublic void BuildInstances(AppBuilder appBuilder)");
            tAppBuilderDefinition.FileContent.Add("\t\t{");

            var tSingleSteps = AppDefinition.Instance.GlobalStepDefinitions.Collection.Values.Where(w => w.IsSingleInstance).ToList();

            foreach (var tSingleStep in tSingleSteps)
            {
                // CodeClassInfos is keyed by step type name and filled by FindAppCodeClassInfos,
                // so that step has to run before this one.
                if (tAppBuilderDefinition.CodeClassInfos.Collection.ContainsKey(tSingleStep.TypeName))
                {
                    // Example: key name Logger with class name Lib.Logger produces
                    // "this.LoggerInstance = new Lib.Logger();". Static classes and prepared
                    // instances get no line.
                    var tCodeClassInfo = tAppBuilderDefinition.CodeClassInfos.Collection[tSingleStep.TypeName];

                    // Make declarations when class is not static or prepared
                    if (!tCodeClassInfo.IsStatic && !tSingleStep.IsPreparedInstance)
                        tAppBuilderDefinition.FileContent.Add("\t\t\tthis." + tSingleStep.KeyName + "Instance = new " + tCodeClassInfo.ClassName + "();");
                }
                else
                {
                    tAppBuilderDefinition.AddMessage(AppMessages.Error, "Couldn't find single step with name '{0}' in your assemblies!", tSingleStep.TypeName);
                }
            }

            tAppBuilderDefinition.FileContent.Add("\t\t}");
            tAppBuilderDefinition.FileContent.Add("\t\t#endregion");

            DefaultOutputPin();
        }

        public event System.Action DefaultOutputPin;
    }
}
