/*
 * Resolves step type names to concrete classes by scanning the exported type names of every loaded
 * assembly. It records one AppCodeClassInfo per step type in CodeClassInfos, keyed by the step's
 * type name. Each candidate also records whether the type is an interface or static and whether it
 * has Configure or Initialize methods. No match or several matches only log errors and leave that
 * step out of the dictionary, so later steps that look classes up by key find nothing for it.
 */
using DALVIZO.AppBuilder.Generator.DataTypes;
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Enumerators;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DALVIZO.AppBuilder.Generator.ReflectAssembliesSteps
{
    /// <summary>
    /// Finds the one exported class for each non-flow step that uses no pattern.
    /// </summary>
    public class FindAppCodeClassInfos
    {
        public void DefaultInputPin()
        {
            var tAppBuilderDefinition = AppBuilderDefinition.Instance;

            // Steps without pattern
            foreach (var tAppStepMapItem in Cache<List<AppStepMapItem>>.Value.Where(w => !w.IsFlowStep).Where(w => w.Pattern == Patterns.NoPattern))
            {
                // Gathers every matching type across all assemblies, so ambiguity can be detected
                // before anything is stored.
                var tAppCodeClassInfos = new List<AppCodeClassInfo>();

                // Try to find code class
                string tName;
                // The search uses a name suffix. A plain name gets a leading dot so it must match
                // a whole last segment: Logger becomes .Logger, which matches Lib.Logger but not
                // Lib.FileLogger. A dotted name such as Lib.Logger is used as is and matches both
                // Lib.Logger and Other.Lib.Logger.
                if (tAppStepMapItem.TypeName.Contains('.')) tName = tAppStepMapItem.TypeName;
                else tName = "." + tAppStepMapItem.TypeName;

                foreach (var tAssembly in tAppBuilderDefinition.Assemblies.Collection.Values)
                {
                    foreach (var tTypeName in tAssembly.ExportedTypeNames)
                    {
                        // The comparison is ordinal, so it is case-sensitive.
                        if (tTypeName.EndsWith(tName, StringComparison.Ordinal))
                        {
                            tAppBuilderDefinition.AddMessage(AppMessages.Debug, "Single step '{0}': Possible class with name '{1}' found in assembly '{2}'.", tAppStepMapItem.TypeName, tTypeName, tAssembly.FullName);

                            var tCodeClassInfo = new AppCodeClassInfo
                                                     {
                                                         AssemblyName = tAssembly.FullName,
                                                         StepTypeName = tAppStepMapItem.TypeName,
                                                         ClassName = tTypeName,
                                                         IsInterface = tAssembly.IsInterface(tTypeName),
                                                         IsStatic = tAssembly.IsStatic(tTypeName),
                                                     };

                            // Check configure method
                            var tMethodNamesConfigure = tAssembly.GetMethodNames(tTypeName).Where(w => w == "Configure")
                                .ToArray();
                            // Any method named Configure, whatever its parameters, sets the flag;
                            // Initialize is tested the same way below.
                            if (tMethodNamesConfigure.Length > 0) tCodeClassInfo.IsToConfigure = true;

                            // Check initialize method
                            var tMethodNamesInitialize = tAssembly.GetMethodNames(tTypeName).Where(w => w == "Initialize")
                                .ToArray();
                            if (tMethodNamesInitialize.Length > 0) tCodeClassInfo.IsToInitialize = true;

                            tAppCodeClassInfos.Add(tCodeClassInfo);
                        }
                    }
                }

                // No candidate was found, so the step gets no entry in CodeClassInfos.
                if (tAppCodeClassInfos.Count == 0)
                {
                    tAppBuilderDefinition.AddMessage(AppMessages.Error, "Single step '{0}': Can't find class of step in assemblies! Abort ...", tAppStepMapItem.TypeName);
                }
                else if (tAppCodeClassInfos.Count > 1)
                {
                    // Several candidates were found, so no entry is stored and each class is
                    // listed with its assembly; a more specific, dotted type name removes the
                    // ambiguity.
                    tAppBuilderDefinition.AddMessage(AppMessages.Error, "Single step '{0}': Multiple classes found in assemblies!", tAppStepMapItem.TypeName);
                    foreach (var tAppCodeClassInfo in tAppCodeClassInfos)
                    {
                        tAppBuilderDefinition.AddMessage(AppMessages.Error,
                                                         "Possible class: '{0}' in assembly '{1}'",
                                                         tAppCodeClassInfo.ClassName,
                                                         tAppCodeClassInfo.AssemblyName);
                    }
                    tAppBuilderDefinition.AddMessage(AppMessages.Error, "Use the full qualified name in flow definitions! Abort...");
                }
                else
                {
                    // An existing key is kept, so a step type met twice in the map keeps its first
                    // resolved class.
                    if (!tAppBuilderDefinition.CodeClassInfos.Collection.ContainsKey(tAppCodeClassInfos[0].StepTypeName))
                        tAppBuilderDefinition.CodeClassInfos.Collection.Add(tAppCodeClassInfos[0].StepTypeName, tAppCodeClassInfos[0]);
                }
            }

            // Control passes on even after errors, leaving them for later steps.
            DefaultOutputPin();
        }

        #region Public Events

        public event System.Action DefaultOutputPin;

        #endregion Public Events
    }
}
