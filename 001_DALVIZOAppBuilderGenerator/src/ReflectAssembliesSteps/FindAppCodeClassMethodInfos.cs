/*
 * For each resolved code class, binds every input pin of its step to one method of the class,
 * found by reflection over its assembly. The result is stored as an AppCodeClassMethodInfo with
 * parameter and return definitions in the class's MethodInfos, keyed by pin key. A named pin
 * matches a method by exact name. The default pin accepts any method whose name starts upper case
 * and is not on a fixed block list. Zero or several candidates only log errors, and
 * FindAppCodeClassEventInfos later reads the MethodInfos built here.
 */
using System.Linq;
using DALVIZO.AppBuilder.Generator.DataTypes;
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Enumerators;

namespace DALVIZO.AppBuilder.Generator.ReflectAssembliesSteps
{
    public class FindAppCodeClassMethodInfos
    {
        #region Public Methods

        public void DefaultInputPin()
        {
            var tAppBuilderDefinition = AppBuilderDefinition.Instance;
            
            // These names are never taken for the default pin: the object members plus Configure
            // and Initialize, which FindAppCodeClassInfos already records as flags. The brackets
            // make the Contains test match whole names only, so Equal does not hit [Equals].
            string tBlackliste = "[GetType][Equals][GetHashCode][ToString][Configure][Initialize]";

            foreach (var tCodeClassInfo in tAppBuilderDefinition.CodeClassInfos.Collection.Values)
            {
                // Step pins - 1 class per step
                foreach (var tAppStepMapItem in Cache<System.Collections.Generic.List<AppStepMapItem>>.Value.Where(w => w.TypeName == tCodeClassInfo.StepTypeName))
                {
                    // Verify input pins
                    foreach (var tInputPinName in tAppStepMapItem.InputPins.Values)
                    {
                        // Collects the candidate method names for this one pin; their count
                        // selects the branch below.
                        var tMethodNames = new System.Collections.Generic.List<string>();
                        if (string.IsNullOrEmpty(tInputPinName.KeyName))
                        {
                            // Handle default input pin
                            foreach (string tMethodName in tAppBuilderDefinition.Assemblies.Collection[tCodeClassInfo.AssemblyName].GetMethodNames(tCodeClassInfo.ClassName))
                            {
                                // Example: for methods Process, ToString and helper, ToString is
                                // blocked, helper fails the upper-case test on its first letter,
                                // and Process remains the only candidate.
                                if (tBlackliste.Contains("[" + tMethodName + "]")) continue;

                                // Only upper first list of methods for default input
                                if (!char.IsUpper(tMethodName, 0)) continue;

                                tAppBuilderDefinition.AddMessage(AppMessages.Debug, "Class '{0}': Possible method name of default input pin '{1}' found.", tCodeClassInfo.ClassName, tMethodName);
                                tMethodNames.Add(tMethodName);
                            }
                        }
                        else
                        {
                            // Handle named input pins

                            foreach (string tMethodName in tAppBuilderDefinition.Assemblies.Collection[tCodeClassInfo.AssemblyName].GetMethodNames(tCodeClassInfo.ClassName).Where(w => w == tInputPinName.KeyName))
                            {
                                // A named pin takes only methods whose name equals its key
                                // exactly, with case sensitivity.
                                tAppBuilderDefinition.AddMessage(AppMessages.Debug, "Class '{0}': Possible method name of input pin '{1}' found.", tCodeClassInfo.ClassName, tMethodName);
                                tMethodNames.Add(tMethodName);
                            }
                        }

                        if (tMethodNames.Count == 0)
                        {
                            // With no candidate, only an error is logged and no method info is
                            // stored for the pin.
                            if (string.IsNullOrEmpty(tInputPinName.KeyName)) tAppBuilderDefinition.AddMessage(AppMessages.Error, "Class '{0}': Could not find a method for default input pin.", tCodeClassInfo.ClassName);
                            else tAppBuilderDefinition.AddMessage(AppMessages.Error, "Class '{0}': Could not find method for input pin '{1}'", tCodeClassInfo.ClassName, tInputPinName.KeyName);
                        }
                        else if (tMethodNames.Count > 1)
                        {
                            // With several candidates nothing is stored; each name is listed so
                            // the ambiguity can be resolved.
                            if (string.IsNullOrEmpty(tInputPinName.KeyName)) tAppBuilderDefinition.AddMessage(AppMessages.Error, "Class '{0}': Multiple possible methods found for default input pin.:", tCodeClassInfo.ClassName);
                            else tAppBuilderDefinition.AddMessage(AppMessages.Error, "Class '{0}': Multiple possible methods found for input pin '{1}'.", tCodeClassInfo.ClassName, tInputPinName.KeyName);
                            foreach (var tMethodName in tMethodNames)
                            {
                                tAppBuilderDefinition.AddMessage(AppMessages.Error, "Class '{0}': Possible method is '{1}'.", tCodeClassInfo.ClassName, tMethodName);
                            }
                        }
                        else
                        {
                            // Exactly one candidate: the pin key and method name are stored
                            // together.
                            var tMethodInfo = new AppCodeClassMethodInfo(tInputPinName.KeyName, tMethodNames[0]);

                            // The default flag is set before storing, so the entry keeps it.
                            if (string.IsNullOrEmpty(tInputPinName.KeyName)) tMethodInfo.IsDefaultInputPin = true;

                            // The first entry per pin key wins; a repeated key from another map
                            // item of the same type is ignored.
                            if (!tCodeClassInfo.MethodInfos.Collection.ContainsKey(tMethodInfo.PinKeyName))
                            {
                                tCodeClassInfo.MethodInfos.Collection.Add(tMethodInfo.PinKeyName, tMethodInfo);

                                // Parameter and return definitions are read from the assembly only
                                // for newly added entries.
                                tMethodInfo.ParameterArgInfos.Collection = tAppBuilderDefinition.Assemblies.Collection[tCodeClassInfo.AssemblyName].GetClassMethodParameterArgInfos(tCodeClassInfo.ClassName, tMethodInfo.MethodName);
                                tMethodInfo.ReturnArgInfo = tAppBuilderDefinition.Assemblies.Collection[tCodeClassInfo.AssemblyName].GetClassMethodReturnArgDefnition(tCodeClassInfo.ClassName, tMethodInfo.MethodName);
                            }
                        }
                    }
                }
            }

            // Control passes on even after errors.
            DefaultOutputPin();
        }

        #endregion Public Methods

        #region Public Events

        public event System.Action DefaultOutputPin;

        #endregion Public Events
    }
}
