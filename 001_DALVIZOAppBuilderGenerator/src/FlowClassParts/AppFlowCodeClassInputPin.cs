/*
 * Works out, for one input pin of a flow, the method name to generate and the parameter argument
 * infos that a caller of that pin must supply. Both values are resolved together, the first time
 * either property is read, by following the pin's wires in the flow definition held by the global
 * AppDefinition. A wire into a plain step takes the arguments from that step's code class info,
 * going through the wrapper container when the class is wrapped. A wire into a pattern step asks
 * the parent's pattern class fields for them. Only when every wire leads into a nested flow does
 * resolution recurse into that flow container's matching pin.
 */
using System.Collections.Generic;
using System.Linq;
using DALVIZO.AppBuilder.Generator.DataTypes;
using DALVIZO.AppBuilder.Generator.WrapperClassParts;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Enumerators;

namespace DALVIZO.AppBuilder.Generator.FlowClassParts
{
  /// <summary>Represents all direct or indirect called input pins.</summary>
  /// <remarks>This class normally wraps a AppMapItemInputPin object.</remarks>
  public class AppFlowCodeClassInputPin
  {
    #region Fields
    /// <summary>
    /// Null here means the pin has not been resolved yet; reading either property fills both fields
    /// in one pass.
    /// </summary>
    private AppCodeClassArgInfos _ParameterArgInfos = null;
    private string _MethodName = null;
    #endregion
    #region Properties

    public AppFlowClassContainer Parent { get; private set; }

    public string PinKeyName { get; private set; }

    public AppCodeClassArgInfos ParameterArgInfos
    {
      get
      {
        if (_ParameterArgInfos == null)
          ResolveProperties();

        return _ParameterArgInfos;
      }
    }

    public string MethodName
    {
      get
      {
        if (_MethodName == null)
          ResolveProperties();

        return _MethodName;
      }
    }
    #endregion

    #region Ctor

    public AppFlowCodeClassInputPin(AppFlowClassContainer parent, string appInputPinName)
    {
      Parent = parent;
      PinKeyName = appInputPinName;
    }
    #endregion

    #region Methods

    private void ResolveProperties()
    {
      // A pin with an empty or null key is exposed under the method name "DefaultInputPin"; any
      // other key is used unchanged.
      if (string.IsNullOrEmpty(PinKeyName))
        _MethodName = "DefaultInputPin";
      else
        _MethodName = PinKeyName;

      AppFlowDefinition flowDefinition = AppDesigner.Contracts.DataTypes.AppDefinition.Instance.FlowDefinitions[Parent.FlowMapItem.TypeName];

      // Keeps only the wires whose source has no step key and whose source pin key equals this
      // pin's key.
      List<AppWireDefinition> wireDefinitions = flowDefinition.WireDefinitions.Where(w => string.IsNullOrEmpty(w.Source.StepKeyName) && w.Source.PinKeyName == PinKeyName).ToList();

      // The first wire whose target is not a flow step decides the result and ends resolution, so
      // a plain or pattern target always wins over nested-flow targets, whatever order the wires
      // come in.
      foreach (AppWireDefinition wireDefinition in wireDefinitions)
      {
        AppFlowMapItem currentFlowStep = Parent.FlowMapItem.Children[wireDefinition.Target.StepKeyName];

        if (currentFlowStep.IsFlowStep == false)
        {
          if (currentFlowStep.Pattern == Patterns.NoPattern)
            ResolveParameterArgInfosFromSingleStep(currentFlowStep, wireDefinition);
          else
            ResolveParameterArgInfosFromPatternStep(currentFlowStep);
          return;
        }
      }

      // This line is reached only when every matching wire targets a flow step, and the first such
      // wire is used. At least one matching wire must exist, or indexing the empty list throws.
      ResolveParameterArgInfosFromFlowStep(Parent.FlowMapItem.Children[wireDefinitions[0].Target.StepKeyName], wireDefinitions[0]);
    }

    private void ResolveParameterArgInfosFromFlowStep(AppFlowMapItem targetFlowMapItem, AppWireDefinition wireDefinition)
    {
      // The nested flow's container must already be registered under its TypeName. Reading its
      // pin's ParameterArgInfos resolves that pin lazily in turn, so a chain of nested flows
      // resolves recursively down to the first plain or pattern step.
      AppFlowClassContainer targetFlowClassContainer = AppBuilderDefinition.Instance.FlowClassContainers.Collection[targetFlowMapItem.TypeName];
      AppFlowCodeClassInputPin pinDetails = targetFlowClassContainer.FlowClassInputPins.Collection[wireDefinition.Target.PinKeyName];

      _ParameterArgInfos = pinDetails.ParameterArgInfos;
    }

    private void ResolveParameterArgInfosFromSingleStep(AppFlowMapItem targetFlowMapItem, AppWireDefinition wireDefintion)
    {
      AppCodeClassInfo codeClassInfo = AppBuilderDefinition.Instance.CodeClassInfos.Collection[targetFlowMapItem.TypeName];

      if (codeClassInfo.IsWrapped)
      {
        AppCodeClassMethodInfo inputPinMethodInfo = codeClassInfo.MethodInfos.GetInputPinMethodInfo(wireDefintion.Target.PinKeyName);
        _ParameterArgInfos = AppWrapperClassContainer.GetInputPinParameterArgInfos(inputPinMethodInfo);
      }
      else
      {
        AppCodeClassMethodInfo inputPinMethodInfo = codeClassInfo.MethodInfos.GetInputPinMethodInfo(wireDefintion.Target.PinKeyName);
        _ParameterArgInfos = inputPinMethodInfo.ParameterArgInfos;
      }
    }

    private void ResolveParameterArgInfosFromPatternStep(AppFlowMapItem flowMapItem)
    {
      _ParameterArgInfos = Parent.PatternClassFields.GetPatternClassInputPinArgInfos(flowMapItem);
    }
    #endregion
  }
}
