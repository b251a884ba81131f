/*
 * Groups four child flows, for adding a root flow map item, editing a root flow item, editing a
 * root step item and removing a root flow item, and merges their completion signals into one
 * TriggerOut. Each lifecycle call is forwarded to all four children in the same fixed order.
 * BuildInstances has to run before BuildFlows, because the children's BuildFlows subscribe to
 * components their BuildInstances creates.
 */
using System;
using DALVIZO.AppBuilder.Generator;

namespace DALVIZO.AppDesigner
{
    #region Start of Editable Code ChangeRootFlowItemFlow

    public class ChangeRootFlowItemFlow
    {
    #region Sub Flow Prodecures - Start of Editable Code ChangeRootFlowItemFlow

    /// <summary>
    /// Raised whenever any of the four children raises its own TriggerOut. The forwarding lambdas
    /// call it with no null check, so a subscriber must be attached before any child completes.
    /// </summary>
    public event Action TriggerOut;
    public AddNewRootFlowMapItemFlow AddNewRootFlowMapItemFlowInstance { get; private set; }
    public EditRootFlowMapItemFlow EditRootFlowMapItemFlowInstance { get; private set; }
    public EditRootStepMapItemFlow EditRootStepMapItemFlowInstance { get; private set; }
    public RemoveRootFlowMapItemFlow RemoveRootFlowMapItemFlowInstance { get; private set; }
    /// <summary>
    /// The children are created eagerly, so all four properties are non-null right after
    /// construction, although their components are unbuilt until BuildInstances.
    /// </summary>
    public ChangeRootFlowItemFlow()
    {
      AddNewRootFlowMapItemFlowInstance = new AddNewRootFlowMapItemFlow();
      EditRootFlowMapItemFlowInstance = new EditRootFlowMapItemFlow();
      EditRootStepMapItemFlowInstance = new EditRootStepMapItemFlow();
      RemoveRootFlowMapItemFlowInstance = new RemoveRootFlowMapItemFlow();
    }

    public void BuildInstances(AppBuilder appBuilder)
    {
      AddNewRootFlowMapItemFlowInstance.BuildInstances(appBuilder);
      EditRootFlowMapItemFlowInstance.BuildInstances(appBuilder);
      EditRootStepMapItemFlowInstance.BuildInstances(appBuilder);
      RemoveRootFlowMapItemFlowInstance.BuildInstances(appBuilder);
    }

    public void BuildFlows()
    {
      // Each lambda reads this class's TriggerOut when it runs, so handlers a parent adds after
      // BuildFlows still receive signals from every child.
      AddNewRootFlowMapItemFlowInstance.TriggerOut += () => TriggerOut();
      EditRootFlowMapItemFlowInstance.TriggerOut += () => TriggerOut();
      EditRootStepMapItemFlowInstance.TriggerOut += () => TriggerOut();
      RemoveRootFlowMapItemFlowInstance.TriggerOut += () => TriggerOut();
      
      // The children connect their internal pins only here, so this method is what makes the
      // merged TriggerOut reachable at all.
      AddNewRootFlowMapItemFlowInstance.BuildFlows();
      EditRootFlowMapItemFlowInstance.BuildFlows();
      EditRootStepMapItemFlowInstance.BuildFlows();
      RemoveRootFlowMapItemFlowInstance.BuildFlows();
    }

    #region Configure Flow - Start of Editable Code ChangeRootFlowItemFlow

    public void Configure(object value)
    {
      AddNewRootFlowMapItemFlowInstance.Configure(value);
      EditRootFlowMapItemFlowInstance.Configure(value);
      EditRootStepMapItemFlowInstance.Configure(value);
      RemoveRootFlowMapItemFlowInstance.Configure(value);
    }
    #endregion Configure Flow - End of Editable Code ChangeRootFlowItemFlow

    #region Initialize Flow - Start of Editable Code ChangeRootFlowItemFlow

    public void Initialize(object value)
    {
      AddNewRootFlowMapItemFlowInstance.Initialize(value);
      EditRootFlowMapItemFlowInstance.Initialize(value);
      EditRootStepMapItemFlowInstance.Initialize(value);
      RemoveRootFlowMapItemFlowInstance.Initialize(value);
    }
    #endregion Initialize Flow - End of Editable Code ChangeRootFlowItemFlow
    #endregion Sub Flow Prodecures - End of Editable Code ChangeRootFlowItemFlow
  }
  #endregion End of Editable Code ChangeRootFlowItemFlow
}
