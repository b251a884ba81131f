/*
 * Holds the flow class containers in a dictionary keyed by string, which the constructor creates
 * empty; other code looks containers up in it by flow type name, and outside code can change its
 * contents but not replace it.
 */
using System.Collections.Generic;
using DALVIZO.AppBuilder.Generator.DataTypes;

namespace DALVIZO.AppBuilder.Generator.FlowClassParts
{
  public class AppFlowClassContainers
  {
    #region Properties

    public Dictionary<string, AppFlowClassContainer> Collection { get; private set; }

    #endregion

    #region Ctor
    public AppFlowClassContainers()
  {
      Collection = new Dictionary<string, AppFlowClassContainer>();
    }
  #endregion
  }
}
