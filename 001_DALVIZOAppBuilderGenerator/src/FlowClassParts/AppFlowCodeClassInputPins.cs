/*
 * Builds, for one flow container, a dictionary of input pin objects keyed by pin key name, with
 * one entry for each input pin of the matching step map item in the cached step list. The pin
 * objects only store their parent and key at this point, and their method names and argument infos
 * are resolved later, on first access.
 */
using System.Collections.Generic;
using System.Linq;
using DALVIZO.AppBuilder.Generator.DataTypes;
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.Contracts.DataTypes;

namespace DALVIZO.AppBuilder.Generator.FlowClassParts
{
  /// <summary>Represents all direct or indirect called input pins of the AppFlowCodeClassContainer.</summary>
  /// <remarks>This class normally wraps a list of AppMapItemInputPin objects of a AppFlowCodeClassContainer.</remarks>
  public class AppFlowCodeClassInputPins
  {
    #region Fields
    private readonly AppFlowClassContainer _Parent;
    #endregion
    #region Properties

    public Dictionary<string, AppFlowCodeClassInputPin> Collection { get; private set; }
    #endregion

    #region Ctor

    public AppFlowCodeClassInputPins(AppFlowClassContainer parent)
    {
      _Parent = parent;

      // The match needs both the same TypeName and the same IsGlobalDefined flag; First throws if
      // no cached step item matches.
      AppStepMapItem originalFlowMapStepItem = Cache<List<AppStepMapItem>>.Value.First(w => w.TypeName == _Parent.FlowMapItem.TypeName && w.IsGlobalDefined == _Parent.FlowMapItem.IsGlobalDefined);

      Collection = new Dictionary<string, AppFlowCodeClassInputPin>();

      foreach (AppPinItem item in originalFlowMapStepItem.InputPins.Values)
      {
        AppFlowCodeClassInputPin flowClassInputPin = new AppFlowCodeClassInputPin(parent, item.KeyName);

        // Add throws if two input pins share the same key name.
        Collection.Add(flowClassInputPin.PinKeyName, flowClassInputPin);
      }
    }

    #endregion
  }
}
