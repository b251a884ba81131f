/*
 * Collects the code steps of one flow whose code class is wrapped, keyed by the step's map item
 * and paired with its class info. It scans only the flow's direct children, skipping flow steps
 * and pattern steps, and reads class infos from the AppBuilderDefinition singleton.
 */
using System.Collections.Generic;
using System.Linq;
using DALVIZO.AppBuilder.Generator.DataTypes;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Enumerators;

namespace DALVIZO.AppBuilder.Generator.FlowClassParts
{
  /// <summary>The wrapper instances held by the flow class: one per code step whose code class is wrapped.</summary>
  public class AppFlowWrapperClassFields
  {
    #region Properties

    public Dictionary<AppFlowMapItem, AppCodeClassInfo> Collection { get; private set; }
    #endregion

    #region Ctor

    public AppFlowWrapperClassFields(AppFlowClassContainer parent)
    {
      Collection = new Dictionary<AppFlowMapItem, AppCodeClassInfo>();

      var codeClassInfos = AppBuilderDefinition.Instance.CodeClassInfos.Collection;

      foreach (AppFlowMapItem item in parent.FlowMapItem.Children.Values.Where(w => !w.IsFlowStep && w.Pattern == Patterns.NoPattern))
      {
        // IsStatic is not checked, so a wrapped static class lands here too; a type name without
        // class info is skipped.
        if (codeClassInfos.ContainsKey(item.TypeName) && codeClassInfos[item.TypeName].IsWrapped)
          Collection.Add(item, codeClassInfos[item.TypeName]);
      }
    }
    #endregion
  }
}
