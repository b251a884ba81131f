/*
 * For each resolved code class, binds every output pin of its step to one member of that class. A
 * pin is first matched against the class's events found by reflection. If exactly one event
 * matches, an event info with its static flag and argument definitions is stored. If none matches,
 * the pin may instead be served by a function or continuation method already in the class's
 * MethodInfos, which marks the class as wrapped. Zero or several candidates only add error
 * messages. The method fallback depends on FindAppCodeClassMethodInfos having filled MethodInfos
 * first.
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
    public class FindAppCodeClassEventInfos
    {
        #region Public Methods

        public void DefaultInputPin()
        {
            var tAppBuilderDefinition = AppBuilderDefinition.Instance;
            
            // The inner filter picks every step map item with this class's step type. If a type
            // appears in several items, its pins are checked once per item, and repeated pin keys
            // are skipped further down.
            foreach (var tCodeClassInfo in tAppBuilderDefinition.CodeClassInfos.Collection.Values)
            {                
                // Step pins - 1 class per step
                foreach (var tAppStepMapItem in Cache<List<AppStepMapItem>>.Value.Where(w => w.TypeName == tCodeClassInfo.StepTypeName))
                {
                    // Verify output pins
                    foreach (var tOutputPin in tAppStepMapItem.OutputPins.Values)
                    {
                        // Collects the candidate event names for this one pin; their count selects
                        // the branch below.
                        var tEventNames = new List<string>();
                        // A null or empty key marks the default output pin.
                        if (string.IsNullOrEmpty(tOutputPin.KeyName))
                        {
                            // Handle default output pin
                            foreach (var tEventNamen in tAppBuilderDefinition.Assemblies.Collection[tCodeClassInfo.AssemblyName].GetEventNames(tCodeClassInfo.ClassName))
                            {
                                // For the default pin every event of the class is a candidate. A
                                // class with two events and an unnamed output pin therefore ends
                                // in the multiple-events error.
                                tAppBuilderDefinition.AddMessage(AppMessages.Debug, "Class '{0}': Possible event name of default input pin '{1}' found.", tCodeClassInfo.ClassName, tEventNamen);
                                tEventNames.Add(tEventNamen);
                            }
                        }
                        else
                        {
                            // Handle named output pins
                            foreach (var tEventNamen in tAppBuilderDefinition.Assemblies.Collection[tCodeClassInfo.AssemblyName].GetEventNames(tCodeClassInfo.ClassName).Where(w => w == tOutputPin.KeyName))
                            {
                                // A named pin matches only an event whose name equals its key
                                // exactly, with case sensitivity.
                                tAppBuilderDefinition.AddMessage(AppMessages.Debug, "Class '{0}': Possible event name of output pin '{1}' found.", tCodeClassInfo.ClassName, tEventNamen);
                                tEventNames.Add(tEventNamen);
                            }
                        }

                        // Exactly one candidate event: the pin is bound to it.
                        if (tEventNames.Count == 1)
                        {
                            var tEventInfo = new AppCodeClassEventInfo(tOutputPin.KeyName, tEventNames[0]);

                            // The default flag is set before the info is stored, so the stored
                            // entry carries it.
                            if (string.IsNullOrEmpty(tOutputPin.KeyName)) tEventInfo.IsDefaultOutputPin = true;

                            // The first entry for a pin key wins; a later match with the same key
                            // is ignored.
                            if (!tCodeClassInfo.EventInfos.Collection.ContainsKey(tEventInfo.PinKeyName))
                            {
                                tCodeClassInfo.EventInfos.Collection.Add(tEventInfo.PinKeyName, tEventInfo);

                                // The static flag and argument definitions are read from the
                                // loaded assembly only for newly added pins.
                                tEventInfo.IsStatic = tAppBuilderDefinition.Assemblies.Collection[tCodeClassInfo.AssemblyName].GetClassEventIsStatic(tCodeClassInfo.ClassName, tEventInfo.EventName);
                                tEventInfo.EventArgInfos.Collection = tAppBuilderDefinition.Assemblies.Collection[tCodeClassInfo.AssemblyName].GetClassEventArgDefinitions(tCodeClassInfo.ClassName, tEventInfo.EventName);
                            }
                        }
                        else if (tEventNames.Count == 0)
                        {
                            // Try to get method or continuation method
                            var tFuncInfos = tCodeClassInfo.MethodInfos.GetFunctions(tOutputPin.KeyName);
                            // No event matched, so both method lookups are asked with the same pin
                            // key. Their combined count decides between binding, a not-found error
                            // and an ambiguity error.
                            var tContinuationInfos = tCodeClassInfo.MethodInfos.GetContinuationMethods(tOutputPin.KeyName);

                            // Exactly one function or continuation method in total is accepted.
                            if (tFuncInfos.Count + tContinuationInfos.Count == 1)
                            {
                                // The class counts as wrapped as soon as any of its pins is served
                                // by a method instead of an event.
                                tCodeClassInfo.IsWrapped = true;

                                if (tFuncInfos.Count == 1)
                                {
                                    // It's '.... (in, out options)'
                                    if (string.IsNullOrEmpty(tOutputPin.KeyName))
                                    {
                                        tAppBuilderDefinition.AddMessage(AppMessages.Debug, "Class '{0}': Function with name '{1}' is found for the default output pin.", tCodeClassInfo.ClassName, tFuncInfos[0].MethodName);

                                        // The flag marks which function carries the default
                                        // output, so it can be told apart from other functions.
                                        tFuncInfos[0].IsDefaultOutputPin = true;
                                    }
                                    else tAppBuilderDefinition.AddMessage(AppMessages.Debug, "Class '{0}': Function with name '{1}' is found for output pin.", tCodeClassInfo.ClassName, tOutputPin.KeyName);
                                }
                                else
                                {
                                    // It's continuation method
                                    if (string.IsNullOrEmpty(tOutputPin.KeyName))
                                    {
                                        tAppBuilderDefinition.AddMessage(AppMessages.Debug, "Class '{0}': Continuation method with name '{1}' is found for the default output pin.", tCodeClassInfo.ClassName, tContinuationInfos[0].MethodName);
                                        // As above, the flag marks the continuation method that
                                        // carries the default output.
                                        tContinuationInfos[0].IsDefaultOutputPin = true;
                                    }
                                    else tAppBuilderDefinition.AddMessage(AppMessages.Debug, "Class '{0}': Continuation method with name '{1}' if found for output pin.", tCodeClassInfo.ClassName, tOutputPin.KeyName);
                                }
                            }
                            else if (tFuncInfos.Count + tContinuationInfos.Count == 0)
                            {
                                // No event, function or continuation method exists for this pin;
                                // only an error is logged and nothing is stored.
                                if (string.IsNullOrEmpty(tOutputPin.KeyName)) tAppBuilderDefinition.AddMessage(AppMessages.Error, "Class '{0}': Could not find event, function or continuation method for default output pin!", tCodeClassInfo.ClassName);
                                else tAppBuilderDefinition.AddMessage(AppMessages.Error, "Class '{0}': Could not find event, function or continuation method for output pin '{1}'", tCodeClassInfo.ClassName, tOutputPin.KeyName);
                            }
                            else
                            {
                                // Several methods fit, so nothing is stored and every candidate is
                                // listed after the error to help pick one.
                                if (string.IsNullOrEmpty(tOutputPin.KeyName)) tAppBuilderDefinition.AddMessage(AppMessages.Error, "Class '{0}': Multiple possible functions / continuation methods found for default output pin!", tCodeClassInfo.ClassName);
                                else tAppBuilderDefinition.AddMessage(AppMessages.Error, "Class '{0}': Multiple possible functions / continuation methods found for output pin '{1}'!", tCodeClassInfo.ClassName, tOutputPin.KeyName);

                                foreach (var tFuncInfo in tFuncInfos) tAppBuilderDefinition.AddMessage(AppMessages.Error, "Class '{0}': Possible function is '{1}'.", tCodeClassInfo.ClassName, tFuncInfo.MethodName);
                                foreach (var tContinuationInfo in tContinuationInfos) tAppBuilderDefinition.AddMessage(AppMessages.Error, "Class '{0}': Possible continuation method is '{1}'.", tCodeClassInfo.ClassName, tContinuationInfo.MethodName);
                            }
                        }
                        else
                        {
                            // Several events fit, so nothing is stored and each candidate event is
                            // listed.
                            if (string.IsNullOrEmpty(tOutputPin.KeyName)) tAppBuilderDefinition.AddMessage(AppMessages.Error, "Class '{0}': Multiple possible events found for default output pin!", tCodeClassInfo.ClassName);
                            else tAppBuilderDefinition.AddMessage(AppMessages.Error, "Class '{0}': Multiple possible events found for output pin '{1}'!", tCodeClassInfo.ClassName, tOutputPin.KeyName);

                            foreach (var tEventName in tEventNames) tAppBuilderDefinition.AddMessage(AppMessages.Error, "Class '{0}': Possible event is '{1}'.", tCodeClassInfo.ClassName, tEventName);
                        }
                    }
                }
            }

            // Control passes on even when errors were logged, leaving later steps to act on them.
            DefaultOutputPin();
        }

        #endregion Public Methods

        #region Public Events

        public event System.Action DefaultOutputPin;

        #endregion Public Events
    }
}
