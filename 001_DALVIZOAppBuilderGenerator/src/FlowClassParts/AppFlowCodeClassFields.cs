using System.Collections.Generic;
using System.Linq;
using DALVIZO.AppBuilder.Generator.DataTypes;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Enumerators;

namespace DALVIZO.AppBuilder.Generator.FlowClassParts
{
  /// <summary>The code class instances held by the flow class: one per code step of the flow.</summary>
  /// <remarks>Wrapped classes are held by their wrapper, and static classes are called through their class name.</remarks>
  public class AppFlowCodeClassFields
  {
    #region Properties

    public Dictionary<AppFlowMapItem, AppCodeClassInfo> Collection { get; private set; }
    #endregion

    #region Ctor

    public AppFlowCodeClassFields(AppFlowClassContainer parent)
    {
      Collection = new Dictionary<AppFlowMapItem, AppCodeClassInfo>();

      var codeClassInfos = AppBuilderDefinition.Instance.CodeClassInfos.Collection;

      foreach (AppFlowMapItem item in parent.FlowMapItem.Children.Values.Where(w => !w.IsFlowStep && w.Pattern == Patterns.NoPattern))
      {
        // A step without code class is reported by the flow class ctor step.
        if (codeClassInfos.ContainsKey(item.TypeName) && !codeClassInfos[item.TypeName].IsWrapped && !codeClassInfos[item.TypeName].IsStatic)
          Collection.Add(item, codeClassInfos[item.TypeName]);
      }
    }
    #endregion
  }
}
