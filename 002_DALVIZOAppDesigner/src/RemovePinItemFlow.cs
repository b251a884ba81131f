using System;
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Interfaces;
using DALVIZO.AppDesigner.Core.Patterns;
using DALVIZO.AppDesigner.WPF.Confirmers;
using DALVIZO.AppDesigner.WPF.FlowChartItems;
using DALVIZO.AppDesigner.WPF.Removers;
using DALVIZO.AppDesigner.WPF.Senders;
using DALVIZO.AppDesigner.WPF.TreeViewItems;

namespace DALVIZO.AppDesigner
{
/// <summary>
/// Removes a pin selected from any of four sources: the step pin or flow pin on the flowchart, or
/// the step map or flow map pin in the tree view. Every source shares one confirmation step, the
/// queue and the selection clear.
/// </summary>
public  class RemovePinItemFlow
{
    public ClearSelectedSingleItemCache ClearSelectedSingleItemCacheInstance { get; private set; }

    /// <summary>
    /// This property is never read; the tree view subscription below uses the static event on the
    /// type instead.
    /// </summary>
    public StepMapPinTreeViewItem StepMapPinTreeViewItemInstance { get; set; }

    private FlowChartStepPinItem _FlowChartStepPinItem = null;
    private ConfirmItemRemove _ConfirmItemRemove = null;
    private RemoveItem _RemoveItem = null;
    private FlowChartFlowPinItem _FlowChartFlowPinItem = null;
    private FlowMapPinTreeViewItem _FlowMapPinTreeViewItem = null;

    public TaskAsynchronizer<IItem> _AsynchronizeQueueSingleTask = null;
    public ConvertToTrigger<IItem> _ConvertAnythingToTrigger1 = null;

    public RemovePinItemFlow()
    {
        ClearSelectedSingleItemCacheInstance = new ClearSelectedSingleItemCache();
    }

    public void BuildInstances(AppBuilder appBuilder)
    {
        _FlowChartStepPinItem = appBuilder.SingleInstances.FlowChartStepPinItemInstance;
        _ConfirmItemRemove = new ConfirmItemRemove();
        _RemoveItem = new RemoveItem();
        _FlowChartFlowPinItem = appBuilder.SingleInstances.FlowChartFlowPinItemInstance;
        _FlowMapPinTreeViewItem = appBuilder.SingleInstances.FlowMapPinTreeViewItemInstance;
        _AsynchronizeQueueSingleTask = new TaskAsynchronizer<IItem>(TaskLockOptions.UnlockedTask);
        _ConvertAnythingToTrigger1 = new ConvertToTrigger<IItem>();

        ClearSelectedSingleItemCacheInstance.BuildInstances(appBuilder);
    }

    public void BuildFlows()
    {
        // These four subscriptions go to static events, so building a second instance doubles
        // every confirmation prompt.
        FlowChartStepPinItem.RemoveClicked += _ConfirmItemRemove.In;

        _ConfirmItemRemove.Out += _AsynchronizeQueueSingleTask.DefaultInputPin;

        _AsynchronizeQueueSingleTask.DefaultOutputPin += _RemoveItem.In;

        // The removed item is only turned into a trigger; the selection is cleared afterwards no
        // matter what was removed.
        _RemoveItem.Out += _ConvertAnythingToTrigger1.DefaultInputPin;

        _ConvertAnythingToTrigger1.DefaultOutputPin += ClearSelectedSingleItemCacheInstance.TriggerIn;

        ClearSelectedSingleItemCacheInstance.TriggerOut += () => TriggerOut();

        FlowChartFlowPinItem.RemoveClicked += _ConfirmItemRemove.In;

        StepMapPinTreeViewItem.RemoveClicked += _ConfirmItemRemove.In;

        FlowMapPinTreeViewItem.RemoveClicked += _ConfirmItemRemove.In;

        ClearSelectedSingleItemCacheInstance.BuildFlows();
    }

    public void Configure(object value)
    {
        ClearSelectedSingleItemCacheInstance.Configure(value);
    }

    public void Initialize(object value)
    {
        ClearSelectedSingleItemCacheInstance.Initialize(value);
    }

    public event Action TriggerOut;
}
}
