/*
 * Writes the body of a generated BuildFlows() method into the shared
 * AppBuilderDefinition.Instance.FileContent list, then passes the container on through the
 * DefaultOutputPin event. The generated method does three things in order. It first calls
 * BuildFlows() on every wrapper instance. It then writes one "source += target;" line for each
 * wire whose source names a step. Last, it calls BuildFlows() on every sub flow instance.
 * GetSourcePartString builds the event side of a wire and GetTargetPartString builds the handler
 * side. Each looks the step up in the flow map item's Children and branches on whether the step is
 * a sub flow, a plain code class (wrapped, static or instance), a Switch or another pattern.
 */
namespace DALVIZO.AppBuilder.Generator.MakeAppFlowClassesFlow
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using DALVIZO.AppBuilder.Generator.DataTypes;
    using DALVIZO.AppBuilder.Generator.FlowClassParts;
    using DALVIZO.AppBuilder.Generator.Helpers;
    using DALVIZO.AppBuilder.Generator.WrapperClassParts;
    using DALVIZO.AppDesigner.Contracts.DataTypes;
    using DALVIZO.AppDesigner.Contracts.Enumerators;

    public class MakeFlowBuildFlows
    {
        /// <summary>
        /// Appends lines only, so it relies on the earlier builders having already opened the
        /// class. A handler must be attached to DefaultOutputPin first, because the event is raised
        /// without a null check.
        /// </summary>
        public void DefaultInputPin(AppFlowClassContainer flowClassContainer)
        {
            AppBuilderDefinition appBuilderDefinition = AppBuilderDefinition.Instance;
            IList<string> fileContent = appBuilderDefinition.FileContent;

            // Make BuildFlows() ...
            fileContent.Add("\t\t#region Build Flows");
            fileContent.Add("\t\tpublic void BuildFlows()");
            fileContent.Add("\t\t{");

            // Wrapper BuildFlows() calls are emitted before any wire line of this class.
            foreach (KeyValuePair<AppFlowMapItem, AppCodeClassInfo> item in flowClassContainer.WrapperClassFields.Collection)
            {
                fileContent.Add("\t\t\tthis." + item.Key.ToWrapperInstanceNameString() + ".BuildFlows();");
            }

            AppFlowDefinition appFlowDefinition = AppDefinition.Instance.FlowDefinitions[flowClassContainer.FlowMapItem.TypeName];
            // Wires with a null or empty source step name get no line here. Every other wire is
            // turned into one subscription line below.
            IEnumerable<AppWireDefinition> wireDefinitions = appFlowDefinition.WireDefinitions.Where(w => !string.IsNullOrEmpty(w.Source.StepKeyName));
            
            foreach (AppWireDefinition wireDefinition in wireDefinitions)
            {
                // add message
                appBuilderDefinition.AddMessage(
                    AppMessages.Debug,
                    "Flow class '{0}: Make wire connection '{1}?{2} -> {3}?{4}''",
                    flowClassContainer.FlowClassName,
                    wireDefinition.Source.StepKeyName,
                    wireDefinition.Source.PinKeyName,
                    wireDefinition.Target.StepKeyName,
                    wireDefinition.Target.PinKeyName);

                try
                {
                    // If the source resolves to "A.Out" and the target to "B.In", the line added
                    // is "\t\t\tA.Out += B.In;". Both ends are resolved before anything is added,
                    // so a failure on either end adds nothing.
                    string line = "\t\t\t" + GetSourcePartString(flowClassContainer, wireDefinition.Source) + " += " + GetTargetPartString(flowClassContainer, wireDefinition.Target) + ";";
                    fileContent.Add(line);
                }
                catch (Exception exception)
                {
                    // Any exception thrown while resolving either end is logged as an error for
                    // that wire. The loop then carries on, so the rest of BuildFlows() is still
                    // written.
                    appBuilderDefinition.AddMessage(
                        AppMessages.Error,
                        "Wire '{0}?{1} -> {2}?{3}': Exception '{4}' catched!",
                        wireDefinition.Source.StepKeyName,
                        wireDefinition.Source.PinKeyName,
                        wireDefinition.Target.StepKeyName,
                        wireDefinition.Target.PinKeyName,
                        exception.Message);
                }
            }

            // Sub flow BuildFlows() calls come after all wire lines of this flow.
            foreach (AppFlowMapItem mapItem in flowClassContainer.FlowClassFields.Collection)
            {
                fileContent.Add("\t\t\tthis." + mapItem.ToInstanceNameString() + ".BuildFlows();");
            }

            fileContent.Add("\t\t}");
            fileContent.Add("\t\t#endregion");
            fileContent.Add(string.Empty);

            // Invoke default output pin.
            this.DefaultOutputPin(flowClassContainer);
        }

        public event Action<AppFlowClassContainer> DefaultOutputPin;

        /// <summary>
        /// Returns "instance.eventName" for the step the wire leaves from, looked up by its step
        /// key in the flow map item's Children.
        /// </summary>
        private static string GetSourcePartString(AppFlowClassContainer flowClassContainer, AppWirePart sourceWirePart)
        {
            AppFlowMapItem tSourceFlowMapItem = flowClassContainer.FlowMapItem.Children[sourceWirePart.StepKeyName];

            string instanceName;
            string pinName;

            // A sub flow source uses its instance name with no "this." prefix. Its event is the
            // wire's pin name, or "DefaultOutputPin" when the pin name is null or empty.
            if (tSourceFlowMapItem.IsFlowStep)
            {
                instanceName = tSourceFlowMapItem.ToInstanceNameString();

                if (string.IsNullOrEmpty(sourceWirePart.PinKeyName))
                {
                    pinName = "DefaultOutputPin";
                }
                else
                {
                    pinName = sourceWirePart.PinKeyName;
                }
            }
            else
            {
                switch (tSourceFlowMapItem.Pattern)
                {
                    case Patterns.NoPattern:
                        {
                            AppCodeClassInfo tCodeClassInfo = AppBuilderDefinition.Instance.CodeClassInfos.Collection[tSourceFlowMapItem.TypeName];

                            // A wrapped class is reached through its wrapper instance. The wrapper
                            // container is found by matching the flow map item itself, and First
                            // throws if no container matches. That exception is caught by the
                            // caller.
                            if (tCodeClassInfo.IsWrapped)
                            {
                                instanceName = "this." + tSourceFlowMapItem.ToWrapperInstanceNameString();
                                AppWrapperClassContainer wrapperClassContainer = flowClassContainer.WrapperClassContainers.Collection.First(w => w.FlowMapItem == tSourceFlowMapItem);
                                pinName = wrapperClassContainer.GetOutputPinEventInfo(sourceWirePart.PinKeyName).EventName;
                            }
                            else if (tCodeClassInfo.IsStatic)
                            {
                                // A static code class exposes its output event on the class name,
                                // not on an instance.
                                instanceName = tCodeClassInfo.ClassName;
                                pinName = tCodeClassInfo.EventInfos.GetOutputPinEventInfo(sourceWirePart.PinKeyName).EventName;
                            }
                            else
                            {
                                // A non-static class can still declare a static output event. In
                                // that case the class name is used instead of "this." plus the
                                // instance name.
                                AppCodeClassEventInfo tEventInfo = tCodeClassInfo.EventInfos.GetOutputPinEventInfo(sourceWirePart.PinKeyName);

                                if (tEventInfo.IsStatic)
                                {
                                    instanceName = tCodeClassInfo.ClassName;
                                }
                                else
                                {
                                    instanceName = "this." + tSourceFlowMapItem.ToInstanceNameString();
                                }

                                pinName = tEventInfo.EventName;
                            }
                            break;
                        }
                    // Switch patterns take the wire's pin name directly as the event name.
                    case Patterns.Switch:
                        {
                            instanceName = "this." + tSourceFlowMapItem.ToPatternInstanceNameString();
                            pinName = sourceWirePart.PinKeyName;
                            break;
                        }
                    // Any other pattern ignores the wire's pin name and always uses the pattern's
                    // default output event.
                    default:
                        {
                            instanceName = "this." + tSourceFlowMapItem.ToPatternInstanceNameString();
                            pinName = tSourceFlowMapItem.ToPatternDefaultOutputEventName();
                            break;
                        }
                }
            }

            return instanceName + "." + pinName;
        }

        /// <summary>
        /// Returns the handler side of a wire. This is either a lambda that raises one of the flow
        /// class's own output events, or "instance.methodName" for a step.
        /// </summary>
        private static string GetTargetPartString(AppFlowClassContainer flowClassContainer, AppWirePart targetWirePart)
        {
            // An empty target step name means the wire ends at an output pin of this flow class.
            // If GetBracketString gives "(x)" and the event is named Done, the result is "(x) =>
            // Done(x)".
            if (string.IsNullOrEmpty(targetWirePart.StepKeyName))
            {
                AppFlowCodeClassOutputPin flowClassOutputPin = flowClassContainer.FlowClassOutputPins.Collection[targetWirePart.PinKeyName];
                return flowClassOutputPin.EventArgInfos.GetBracketString() + " => " + flowClassOutputPin.EventName + flowClassOutputPin.EventArgInfos.GetBracketString();
            }

            string instanceName = string.Empty;
            string methodName = string.Empty;

            AppFlowMapItem tFlowMapItem = flowClassContainer.FlowMapItem.Children[targetWirePart.StepKeyName];

            // Unlike the source side, a sub flow target gets a "this." prefix. Its method falls
            // back to "DefaultInputPin" when the pin name is null or empty.
            if (tFlowMapItem.IsFlowStep)
            {
                instanceName = "this." + tFlowMapItem.ToInstanceNameString();

                if (string.IsNullOrEmpty(targetWirePart.PinKeyName))
                {
                    methodName = "DefaultInputPin";
                }
                else
                {
                    methodName = targetWirePart.PinKeyName;
                }
            }
            else
            {
                switch (tFlowMapItem.Pattern)
                {
                    case Patterns.NoPattern:
                        {
                            AppCodeClassInfo tCodeClassInfo = AppBuilderDefinition.Instance.CodeClassInfos.Collection[tFlowMapItem.TypeName];

                            if (tCodeClassInfo.IsWrapped)
                            {
                                instanceName = "this." + tFlowMapItem.ToWrapperInstanceNameString();
                                // Here the wrapper container is matched by code class info, not by
                                // flow map item. Two steps that share one wrapped class therefore
                                // both resolve to the first matching container.
                                AppWrapperClassContainer wrapperClassContainer = flowClassContainer.WrapperClassContainers.Collection.First(w => w.CodeClassInfo == tCodeClassInfo);
                                AppCodeClassMethodInfo wrappedMethodInfo = wrapperClassContainer.CodeClassInfo.MethodInfos.GetInputPinMethodInfo(targetWirePart.PinKeyName);
                                // The wrapper's input method name is derived from the wrapped
                                // class's input pin method, not taken from the pin name directly.
                                methodName = AppWrapperClassContainer.GetInputMethodName(wrappedMethodInfo);
                            }
                            else if (tCodeClassInfo.IsStatic)
                            {
                                instanceName = tCodeClassInfo.ClassName;
                                methodName = tCodeClassInfo.MethodInfos.GetInputPinMethodInfo(targetWirePart.PinKeyName).MethodName;
                            }
                            else
                            {
                                instanceName = "this." + tFlowMapItem.ToInstanceNameString();
                                methodName = tCodeClassInfo.MethodInfos.GetInputPinMethodInfo(targetWirePart.PinKeyName).MethodName;
                            }
                            break;
                        }
                    case Patterns.Switch:
                        {
                            // Switch and the default pattern targets get no "this." prefix,
                            // unlike the source side.
                            instanceName = tFlowMapItem.ToPatternInstanceNameString();
                            methodName = targetWirePart.PinKeyName;
                            break;
                        }
                    // Other patterns always route to the pattern's default input method, whatever
                    // pin the wire names.
                    default:
                        {
                            instanceName = tFlowMapItem.ToPatternInstanceNameString();
                            methodName = tFlowMapItem.ToPatternDefaultInputMethodName();
                            break;
                        }
                }
            }

            return instanceName + "." + methodName;
        }
    }
}
