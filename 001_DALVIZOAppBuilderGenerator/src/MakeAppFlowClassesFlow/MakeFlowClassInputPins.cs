/*
 * Writes the input pin region of one generated flow class into the shared file content and then
 * passes the container on through DefaultOutputPin. Each input pin becomes a public method whose
 * body forwards its arguments along the flow definition's wires to nested flows, code classes,
 * wrappers or patterns. Nested flows are reached through their containers, which must already be
 * registered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DALVIZO.AppBuilder.Generator.DataTypes;
using DALVIZO.AppBuilder.Generator.FlowClassParts;
using DALVIZO.AppBuilder.Generator.Helpers;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Enumerators;

namespace DALVIZO.AppBuilder.Generator.MakeAppFlowClassesFlow
{
  public class MakeFlowClassInputPins
  {
    #region Busines Methods

    public event Action<AppFlowClassContainer> DefaultOutputPin;

    public void DefaultInputPin(AppFlowClassContainer flowClassContainer)
    {
      var appBuilderDefinition = AppBuilderDefinition.Instance;
      var fileContent = appBuilderDefinition.FileContent;

      // Without input pins no region is written, yet the container is still passed on.
      if (flowClassContainer.FlowClassInputPins.Collection.Count != 0)
      {
        var list =
          flowClassContainer.FlowClassInputPins.Collection.Values.Select(w => w.MethodName).ToList();

        var s = "\t\t#region Input pins: ";

        // Comma-joins the method names into the header, e.g. pins Start and Stop give '#region
        // Input pins: Start, Stop'.
        var first = true;
        foreach (var name in list)
        {
          if (!first)
            s = s + ", ";

          s = s + name;
          first = false;
        }
        fileContent.Add(s);

        first = true;
        foreach (var codeClassInputPin in flowClassContainer.FlowClassInputPins.Collection.Values)
        {
          if (!first)
            fileContent.Add(string.Empty);

          appBuilderDefinition.AddMessage(AppMessages.Debug, string.Format("Flow class '{0}': Make input pin '{1}'.",
                                                           flowClassContainer.FlowClassName,
                                                           codeClassInputPin.MethodName));
          AddExpression(fileContent,codeClassInputPin);
          first = false;
        }
        fileContent.Add("\t\t#endregion");
        fileContent.Add(string.Empty);
      }

      DefaultOutputPin(flowClassContainer);
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Writes the signature from the pin's parameters, then one call per wire that starts at this
    /// flow's own boundary, marked by an empty source step key, on the matching pin key. A pin with
    /// no such wires gets an empty body.
    /// </summary>
    private static void AddExpression(IList<string> fileContent, AppFlowCodeClassInputPin codeClassInputPin)
    {
      fileContent.Add("\t\tpublic void " + codeClassInputPin.MethodName + "(" + codeClassInputPin.ParameterArgInfos.ToArgParameterExpression() + ")");
      fileContent.Add("\t\t{");

      var appBuilderDefinition = AppBuilderDefinition.Instance;
      var flowDefinition = AppDesigner.Contracts.DataTypes.AppDefinition.Instance.FlowDefinitions[codeClassInputPin.Parent.FlowMapItem.TypeName];

      foreach(var w in flowDefinition.WireDefinitions.Where(w => string.IsNullOrEmpty(w.Source.StepKeyName) && w.Source.PinKeyName == codeClassInputPin.PinKeyName))
      {
        // The wire's target step is looked up among this flow's children, and its kind selects
        // which generated member receives the call.
        var flowMapItem = codeClassInputPin.Parent.FlowMapItem.Children[w.Target.StepKeyName];
        if (flowMapItem.IsFlowStep)
        {
          // A nested flow is called through its flow class field, using the input method name from
          // that flow's container.
          var flowClassContainer = appBuilderDefinition.FlowClassContainers.Collection[flowMapItem.TypeName];
          var flowCodeClassInputPin = flowClassContainer.FlowClassInputPins.Collection[w.Target.PinKeyName];
          fileContent.Add("\t\t\tthis." + flowMapItem.ToInstanceNameString() + "." + flowCodeClassInputPin.MethodName + "(" + codeClassInputPin.ParameterArgInfos.ToArgNames() + ");");
        }
        else if (flowMapItem.Pattern == Patterns.NoPattern)
        {
          var codeClassInfo = AppBuilderDefinition.Instance.CodeClassInfos.Collection[flowMapItem.TypeName];
          // Wrapped code classes are called through the wrapper field and the wrapper's input
          // method; unwrapped ones are called directly by the code class's own pin method.
          if (codeClassInfo.IsWrapped)
          {
            var appCodeClassMethodInfo = codeClassInfo.MethodInfos.GetInputPinMethodInfo(w.Target.PinKeyName);
            fileContent.Add("\t\t\tthis." + flowMapItem.ToWrapperInstanceNameString() + "." + WrapperClassParts.AppWrapperClassContainer.GetInputMethodName(appCodeClassMethodInfo) + "(" + codeClassInputPin.ParameterArgInfos.ToArgNames() + ");");
          }
          else
          {
            fileContent.Add("\t\t\tthis." + flowMapItem.ToInstanceNameString() + "." + codeClassInfo.MethodInfos.GetInputPinMethodInfo(w.Target.PinKeyName).MethodName + "(" + codeClassInputPin.ParameterArgInfos.ToArgNames() + ");");
          }
        }
        else
        {
          // Every other pattern step goes to its pattern field's default input method, passing
          // argument names from the pattern's input arg infos instead of this pin's parameters.
          fileContent.Add("\t\t\tthis." + flowMapItem.ToPatternInstanceNameString() + "." + flowMapItem.ToPatternDefaultInputMethodName() + "(" + codeClassInputPin.Parent.PatternClassFields.GetPatternClassInputPinArgInfos(flowMapItem).ToArgNames() + ");");
        }
      }
      fileContent.Add("\t\t}");
    }

    #endregion
  }
}
