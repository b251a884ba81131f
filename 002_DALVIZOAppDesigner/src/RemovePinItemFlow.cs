/*
 * Confirmed pins go through the QueueSingleTask asynchronizer and RemoveItem, after which the
 * child clears the selected single item and TriggerOut is raised. Flowchart and tree view sources
 * feed ConfirmItemRemove directly, while the ribbon path first fetches the cached item and
 * converts it to a pin. BuildInstances must precede BuildFlows, because each component wired there
 * is created or fetched from appBuilder.SingleInstances in BuildInstances.
 */
using System;
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Interfaces;
using DALVIZO.AppDesigner.Core.Patterns;
using DALVIZO.AppDesigner.WPF.Confirmers;
using DALVIZO.AppDesigner.WPF.ConvertTypes;
using DALVIZO.AppDesigner.WPF.EventHandler;
using DALVIZO.AppDesigner.WPF.FlowChartItems;
using DALVIZO.AppDesigner.WPF.Removers;
using DALVIZO.AppDesigner.WPF.Senders;
using DALVIZO.AppDesigner.WPF.TreeViewItems;

namespace DALVIZO.AppDesigner
{
/// <summary>
/// Removes a pin selected from any of five sources: the step pin or flow pin on the flowchart, the
/// step map or flow map pin in the tree view, or the ribbon remove button acting on the cached
/// selected pin. Every source shares one confirmation step, the queue and the selection clear.
/// </summary>
public  class RemovePinItemFlow
{
    public ClearSelectedSingleItemCache ClearSelectedSingleItemCacheInstance { get; private set; }

    public StepMapPinTreeViewItem StepMapPinTreeViewItemInstance { get; set; }

    private FlowChartStepPinItem _FlowChartStepPinItem = null;
    private ConfirmItemRemove _ConfirmItemRemove = null;
    private RemoveItem _RemoveItem = null;
    private FlowChartFlowPinItem _FlowChartFlowPinItem = null;
    private FlowMapPinTreeViewItem _FlowMapPinTreeViewItem = null;
    private SendUIControls _SendUIControls = null;
    private HandleButtonClickEvent _HandleButtonClickEvent = null;
    private SendCachedItem _SendCachedItem = null;
    private ConvertToPinItem _ConvertToPinItem = null;
    private WPF.Caches.ItemCache _ItemCache = null;

    public TaskAsynchronizer<IItem> _AsynchronizeQueueSingleTask = null;
    public ConvertToTrigger<IItem> _ConvertAnythingToTrigger1 = null;
    public Terminator<Exception> _TerminateAnything = null;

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
        _AsynchronizeQueueSingleTask = new TaskAsynchronizer<IItem>(TaskLockOptions.QueueSingleTask);
        _ConvertAnythingToTrigger1 = new ConvertToTrigger<IItem>();
        _SendUIControls = appBuilder.SingleInstances.SendUIControlsInstance;
        _HandleButtonClickEvent = new HandleButtonClickEvent();
        _SendCachedItem = new SendCachedItem();
        _ConvertToPinItem = new ConvertToPinItem();
        _ItemCache = appBuilder.SingleInstances.ItemCacheInstance;
        _TerminateAnything = new Terminator<Exception>();

        ClearSelectedSingleItemCacheInstance.BuildInstances(appBuilder);
    }

    /// <summary>
    /// The RemoveClicked events are reached through type names, so they are static and subscribed
    /// on the class, not on the instances held in the fields.
    /// </summary>
    public void BuildFlows()
    {
        FlowChartStepPinItem.RemoveClicked += _ConfirmItemRemove.In;

        // All sources join here, so a change anywhere after ConfirmItemRemove affects every one of
        // them at once.
        _ConfirmItemRemove.Out += _AsynchronizeQueueSingleTask.DefaultInputPin;

        _AsynchronizeQueueSingleTask.DefaultOutputPin += _RemoveItem.In;

        // ClearSelectedSingleItemCache receives only a signal, not the removed item.
        _RemoveItem.Out += _ConvertAnythingToTrigger1.DefaultInputPin;

        _ConvertAnythingToTrigger1.DefaultOutputPin += ClearSelectedSingleItemCacheInstance.TriggerIn;

        // TriggerOut is raised only through the child, after it has handled the signal, never
        // directly on removal.
        ClearSelectedSingleItemCacheInstance.TriggerOut += () => TriggerOut();

        FlowChartFlowPinItem.RemoveClicked += _ConfirmItemRemove.In;

        StepMapPinTreeViewItem.RemoveClicked += _ConfirmItemRemove.In;

        FlowMapPinTreeViewItem.RemoveClicked += _ConfirmItemRemove.In;

        // The shared remove button drives the other remove flows too: only a cached pin goes on,
        // any other item ends at the terminator.
        _SendUIControls.RemoveButtonControl += _HandleButtonClickEvent.In;

        _HandleButtonClickEvent.Out += _SendCachedItem.TriggerIn;

        _SendCachedItem.Out += _ConvertToPinItem.Item;

        _ConvertToPinItem.PinItemOut += _ConfirmItemRemove.In;

        _ConvertToPinItem.ExceptionOut += _TerminateAnything.DefaultInputPin;

        // SendCachedItem is given the shared ItemCache through this event; RemoveWireItemFlow
        // subscribes its own SendCachedItem to the same event.
        _ItemCache.InstanceOut += _SendCachedItem.ItemCacheIn;

        // The child's BuildFlows runs last; its TriggerIn and TriggerOut were already connected
        // above, which needs only the object made in the constructor.
        ClearSelectedSingleItemCacheInstance.BuildFlows();
    }

    /// <summary>
    /// Only the child takes configuration and initialization; the components wired here get none.
    /// </summary>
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
