using System.Collections.Generic;
using System.Linq;
using DALVIZO.AppDesigner.Contracts.DataTypes;

namespace DALVIZO.AppBuilder.Generator.FlowClassParts
{
  /// <summary>The sub flow instances held by the flow class: one per flow step of the flow.</summary>
  public class AppFlowFlowClassFields
  {
    #region Properties

    public IList<AppFlowMapItem> Collection { get; private set; }
    #endregion

    #region Ctor

    public AppFlowFlowClassFields(AppFlowClassContainer parent)
    {
      Collection = parent.FlowMapItem.Children.Values.Where(w => w.IsFlowStep).ToList();
    }
    #endregion
  }
}
