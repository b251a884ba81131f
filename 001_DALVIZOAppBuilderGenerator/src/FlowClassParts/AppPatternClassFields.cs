using System.Collections.Generic;
using System.Linq;
using DALVIZO.AppBuilder.Generator.DataTypes;
using DALVIZO.AppBuilder.Generator.Helpers;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Enumerators;

namespace DALVIZO.AppBuilder.Generator.FlowClassParts
{
  /// <summary>The pattern instances held by the flow class: one per step of the flow that uses a pattern.</summary>
  /// <remarks>A pattern takes the arguments of the pin wired into it, so its generic arguments are resolved from that wire.</remarks>
  public class AppPatternClassFields
  {
    #region Fields
    private readonly AppFlowClassContainer _Parent;
    #endregion
    #region Properties

    public IList<AppFlowMapItem> Collection { get; private set; }
    #endregion

    #region Ctor

    public AppPatternClassFields(AppFlowClassContainer parent)
    {
      _Parent = parent;
      Collection = parent.FlowMapItem.Children.Values.Where(w => !w.IsFlowStep && w.Pattern != Patterns.NoPattern).ToList();
    }
    #endregion

    #region Methods

    public AppCodeClassArgInfos GetPatternClassInputPinArgInfos(AppFlowMapItem flowMapItem)
    {
      AppFlowDefinition flowDefinition = AppDefinition.Instance.FlowDefinitions[_Parent.FlowMapItem.TypeName];

      // A switch takes its values at DoSwitchInputPin, the other patterns at their default input pin. The first
      // wire from a step decides; the flow's own input pin takes its arguments from its targets, this one among them.
      AppWireDefinition wireDefinition = flowDefinition.WireDefinitions.FirstOrDefault(w => w.Target.StepKeyName == flowMapItem.KeyName
        && !string.IsNullOrEmpty(w.Source.StepKeyName)
        && (flowMapItem.Pattern == Patterns.Switch ? w.Target.PinKeyName == "DoSwitchInputPin" : string.IsNullOrEmpty(w.Target.PinKeyName)));

      if (wireDefinition == null)
        return new AppCodeClassArgInfos();

      AppFlowMapItem sourceFlowMapItem = _Parent.FlowMapItem.Children[wireDefinition.Source.StepKeyName];

      if (sourceFlowMapItem.IsFlowStep)
        return AppBuilderDefinition.Instance.FlowClassContainers.Collection[sourceFlowMapItem.TypeName].FlowClassOutputPins.Collection[wireDefinition.Source.PinKeyName].EventArgInfos;

      if (sourceFlowMapItem.Pattern != Patterns.NoPattern)
        return GetPatternClassOutputPinArgInfos(sourceFlowMapItem, wireDefinition);

      AppCodeClassInfo codeClassInfo = AppBuilderDefinition.Instance.CodeClassInfos.Collection[sourceFlowMapItem.TypeName];

      if (codeClassInfo.IsWrapped)
        return _Parent.WrapperClassContainers.Collection.First(w => w.CodeClassInfo == codeClassInfo).GetOutputPinEventInfo(wireDefinition.Source.PinKeyName).EventArgInfos;

      return codeClassInfo.EventInfos.GetOutputPinEventInfo(wireDefinition.Source.PinKeyName).EventArgInfos;
    }

    public AppCodeClassArgInfos GetPatternClassOutputPinArgInfos(AppFlowMapItem flowMapItem, AppWireDefinition wireDefinition)
    {
      // ConvertToTrigger drops the arguments, a switch sends its switch value at SwitchValueOutputPin, and every
      // other output pin hands on the arguments the pattern takes.
      if (flowMapItem.Pattern == Patterns.ConvertToTrigger)
        return new AppCodeClassArgInfos();

      if (flowMapItem.Pattern == Patterns.Switch && wireDefinition.Source.PinKeyName == "SwitchValueOutputPin")
      {
        AppCodeClassArgInfos switchValueArgInfos = new AppCodeClassArgInfos();
        switchValueArgInfos.Collection.Add(new AppCodeClassArgInfo() { ArgExpression = "System.String", ArgName = string.Empty });
        return switchValueArgInfos;
      }

      return GetPatternClassInputPinArgInfos(flowMapItem);
    }

    /// <summary>
    /// The methods of the pattern's own class. A switch routes DoSwitch to the output pin of the current value,
    /// e.g. for Values "Red,Green": if (switchValue == "Red") RedOutputPin(a0); else if ...
    /// </summary>
    public IList<string> GetMethods(AppFlowMapItem flowMapItem)
    {
      List<string> result = new List<string>();

      if (flowMapItem.Pattern != Patterns.Switch)
        return result;

      AppCodeClassArgInfos argInfos = GetPatternClassInputPinArgInfos(flowMapItem);

      List<string> parameters = new List<string> { "string switchValue" };
      for (int i = 0; i < argInfos.Collection.Count; i++)
        parameters.Add(argInfos.Collection[i].ArgExpression + " a" + i);

      result.Add("protected override void DoSwitch(" + string.Join(", ", parameters) + ")");
      result.Add("{");

      bool isFirst = true;
      foreach (string outputPinName in flowMapItem.ToPatternOutputPinNames())
      {
        string value = outputPinName.Substring(0, outputPinName.Length - "OutputPin".Length);
        result.Add("\t" + (isFirst ? "if" : "else if") + " (switchValue == \"" + value + "\")");
        result.Add("\t\t" + outputPinName + argInfos.GetBracketString().Trim() + ";");
        isFirst = false;
      }

      result.Add("}");
      return result;
    }
    #endregion
  }
}
