/*
 * Groups five child flows, all created in the constructor, behind one object so the host can
 * build, configure and initialize them with single calls. Each lifecycle method forwards its
 * argument unchanged to the five children in the same order, and a completion signal from any
 * child is raised here as TriggerOut. Calls must go constructor, BuildInstances, BuildFlows, then
 * Configure and Initialize, because each child's BuildFlows wires components that only exist after
 * its BuildInstances.
 */
using System;

namespace DALVIZO.AppDesigner
{
public  class ChangePinItemFlow
{
    public RemovePinItemFlow RemovePinItemFlowInstance { get; private set; }

    public EditPinItemFlow EditPinItemFlowInstance { get; private set; }

    public RemoveUnusedFlowMapItemPinsFlow RemoveUnusedFlowMapItemPinsFlowInstance { get; private set; }

    public ShowAvailablePinsFlow ShowAvailablePinsFlowInstance { get; private set; }

    public RemoveUnusedStepMapItemPinsFlow RemoveUnusedStepMapItemPinsFlowInstance { get; private set; }


    /// <summary>
    /// The children are created here, not in BuildInstances, so these properties are non-null from
    /// construction on and their TriggerOut events can be subscribed before any build step runs.
    /// </summary>
    public ChangePinItemFlow()
    {
        RemovePinItemFlowInstance = new RemovePinItemFlow();
        EditPinItemFlowInstance = new EditPinItemFlow();
        RemoveUnusedFlowMapItemPinsFlowInstance = new RemoveUnusedFlowMapItemPinsFlow();
        ShowAvailablePinsFlowInstance = new ShowAvailablePinsFlow();
        RemoveUnusedStepMapItemPinsFlowInstance = new RemoveUnusedStepMapItemPinsFlow();
    }

    /// <summary>
    /// Every child gets the same builder, so the shared single instances they fetch from
    /// appBuilder.SingleInstances are the same objects across all five.
    /// </summary>
    public void BuildInstances(AppBuilder appBuilder)
    {
        RemovePinItemFlowInstance.BuildInstances(appBuilder);

        EditPinItemFlowInstance.BuildInstances(appBuilder);

        RemoveUnusedFlowMapItemPinsFlowInstance.BuildInstances(appBuilder);

        ShowAvailablePinsFlowInstance.BuildInstances(appBuilder);

        RemoveUnusedStepMapItemPinsFlowInstance.BuildInstances(appBuilder);
    }

    /// <summary>
    /// Each lambda reads this class's TriggerOut only when the child fires, so handlers attached to
    /// this object after BuildFlows are still reached. A signal from any one child raises this
    /// event once, so a subscriber cannot tell which child finished.
    /// </summary>
    public void BuildFlows()
    {
        RemovePinItemFlowInstance.TriggerOut += () => TriggerOut();
        EditPinItemFlowInstance.TriggerOut += () => TriggerOut();
        RemoveUnusedFlowMapItemPinsFlowInstance.TriggerOut += () => TriggerOut();
        ShowAvailablePinsFlowInstance.TriggerOut += () => TriggerOut();
        RemoveUnusedStepMapItemPinsFlowInstance.TriggerOut += () => TriggerOut();

        RemovePinItemFlowInstance.BuildFlows();

        EditPinItemFlowInstance.BuildFlows();

        RemoveUnusedFlowMapItemPinsFlowInstance.BuildFlows();

        ShowAvailablePinsFlowInstance.BuildFlows();

        RemoveUnusedStepMapItemPinsFlowInstance.BuildFlows();
    }

    /// <summary>
    /// The same object goes to every child; this class does not read it.
    /// </summary>
    public void Configure(object value)
    {
        RemovePinItemFlowInstance.Configure(value);
        EditPinItemFlowInstance.Configure(value);
        RemoveUnusedFlowMapItemPinsFlowInstance.Configure(value);
        ShowAvailablePinsFlowInstance.Configure(value);
        RemoveUnusedStepMapItemPinsFlowInstance.Configure(value);
    }

    public void Initialize(object value)
    {
        RemovePinItemFlowInstance.Initialize(value);
        EditPinItemFlowInstance.Initialize(value);
        RemoveUnusedFlowMapItemPinsFlowInstance.Initialize(value);
        ShowAvailablePinsFlowInstance.Initialize(value);
        RemoveUnusedStepMapItemPinsFlowInstance.Initialize(value);
    }

    public event Action TriggerOut;
}
}
