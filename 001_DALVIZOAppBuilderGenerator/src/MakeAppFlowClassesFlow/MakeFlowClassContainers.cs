/*
 * Registers one container for each flow step in the cached step map, then hands every registered
 * container to SingleFlowClassContainerOutputPin and finally raises DefaultOutputPin once. Both
 * events are invoked directly, so each needs a subscriber before DefaultInputPin runs.
 */
using System;
using System.Linq;
using DALVIZO.AppBuilder.Generator.DataTypes;
using DALVIZO.AppBuilder.Generator.FlowClassParts;
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.Contracts.DataTypes;

namespace DALVIZO.AppBuilder.Generator.MakeAppFlowClassesFlow
{
  public class MakeFlowClassContainers
  {
    #region Busines Methods

    public event Action<AppFlowClassContainer> SingleFlowClassContainerOutputPin;
    public event Action DefaultOutputPin;

    public void DefaultInputPin()
    {
      // Set FlowClassContainer.
      foreach(var stepMapItem in Cache<System.Collections.Generic.List<AppStepMapItem>>.Value.Where(w => w.IsFlowStep))
      {
        var flowClassContainer = new AppFlowClassContainer(stepMapItem.TypeName);
        AppBuilderDefinition.Instance.FlowClassContainers.Collection.Add(flowClassContainer.FlowClassName,flowClassContainer);
      }

      // Registration finishes before any container is passed on, so handlers can look up the
      // containers of other flow steps, as input pin generation does.
      foreach(var flowClassContainer in AppBuilderDefinition.Instance.FlowClassContainers.Collection.Values)
      {
        SingleFlowClassContainerOutputPin(flowClassContainer);
      }

      DefaultOutputPin();
    }

    #endregion
  }
}
