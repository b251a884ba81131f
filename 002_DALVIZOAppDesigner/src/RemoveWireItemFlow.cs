/*
 * Removes a wire after confirmation, then refreshes the flow map item derived from it. A wire
 * arrives either from a flowchart wire's RemoveClicked, straight into ConfirmItemRemove, or from
 * the shared remove button, where the cached item is converted to a wire map item first. Confirmed
 * wires go through the QueueSingleTask asynchronizer and RemoveItem; the result is converted to a
 * wire map item and then to a flow map item stored in AppFlowMapItemCache. The cache output clears
 * the selected single item, and only then is TriggerOut raised.
 */
using System;
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Interfaces;
using DALVIZO.AppDesigner.Core.Patterns;
using DALVIZO.AppDesigner.WPF.Caches;
using DALVIZO.AppDesigner.WPF.Confirmers;
using DALVIZO.AppDesigner.WPF.EventHandler;
using DALVIZO.AppDesigner.WPF.FlowChartItems;
using DALVIZO.AppDesigner.WPF.Removers;
using DALVIZO.AppDesigner.WPF.Senders;
using DALVIZO.AppDesigner.WPF.TypeConverters;

namespace DALVIZO.AppDesigner
{
public  class RemoveWireItemFlow
{
    public ClearSelectedSingleItemCache ClearSelectedSingleItemCacheInstance { get; private set; }

    /// <summary>
    /// Two converters keep their Out subscribers apart: the first feeds the confirmation, the
    /// second feeds the flow map lookup after removal, and sharing one would send removed wires
    /// back into ConfirmItemRemove.
    /// </summary>
    private ConvertToWireMapItem _ConvertToWireMapItem1 = null;
    private ConvertToWireMapItem _ConvertToWireMapItem2 = null;
    private SendUIControls _SendUIControls = null;
    private HandleButtonClickEvent _HandleButtonClickEvent = null;
    private SendCachedItem _SendCachedItem = null;
    private ConfirmItemRemove _ConfirmItemRemove = null;
    private RemoveItem _RemoveItem = null;
    private ConvertToFlowMapItem _ConvertToFlowMapItem = null;
    private AppFlowMapItemCache _AppFlowMapItemCache = null;
    private FlowChartWireItem _FlowChartWireItem = null;
    private ItemCache _ItemCache = null;

    public TaskAsynchronizer<IItem> _AsynchronizeQueueSingleTask = null;
    public ConvertToTrigger<AppFlowMapItem> _ConvertAnythingToTrigger1 = null;

    public RemoveWireItemFlow()
    {
        ClearSelectedSingleItemCacheInstance = new ClearSelectedSingleItemCache();
    }

    public void BuildInstances(AppBuilder appBuilder)
    {
        _ConvertToWireMapItem1 = new ConvertToWireMapItem();
        _ConvertToWireMapItem2 = new ConvertToWireMapItem();
        _SendUIControls = appBuilder.SingleInstances.SendUIControlsInstance;
        _HandleButtonClickEvent = new HandleButtonClickEvent();
        _SendCachedItem = new SendCachedItem();
        _ConfirmItemRemove = new ConfirmItemRemove();
        _RemoveItem = new RemoveItem();
        _ConvertToFlowMapItem = new ConvertToFlowMapItem();
        _AppFlowMapItemCache = new AppFlowMapItemCache();
        _FlowChartWireItem = appBuilder.SingleInstances.FlowChartWireItemInstance;
        _ItemCache = appBuilder.SingleInstances.ItemCacheInstance;
        _AsynchronizeQueueSingleTask = new TaskAsynchronizer<IItem>(TaskLockOptions.QueueSingleTask);
        _ConvertAnythingToTrigger1 = new ConvertToTrigger<AppFlowMapItem>();

        ClearSelectedSingleItemCacheInstance.BuildInstances(appBuilder);
    }

    public void BuildFlows()
    {
        // This flow and RemovePinItemFlow both subscribe to the shared RemoveButtonControl, so one
        // click starts both paths and each flow's converter receives the same cached item.
        _SendUIControls.RemoveButtonControl += _HandleButtonClickEvent.In;

        _HandleButtonClickEvent.Out += _SendCachedItem.TriggerIn;

        _SendCachedItem.Out += _ConvertToWireMapItem1.Item;

        _ConvertToWireMapItem1.Out += _ConfirmItemRemove.In;

        _ConfirmItemRemove.Out += _AsynchronizeQueueSingleTask.DefaultInputPin;

        _AsynchronizeQueueSingleTask.DefaultOutputPin += _RemoveItem.In;

        _RemoveItem.Out += _ConvertToWireMapItem2.Item;

        // The removed item enters ConvertToFlowMapItem through its WireMapItem input, whereas the
        // pin edit flow uses the PinItem input of the same component type.
        _ConvertToWireMapItem2.Out += _ConvertToFlowMapItem.WireMapItem;

        _ConvertToFlowMapItem.Out += _AppFlowMapItemCache.ValueInputPin;

        _AppFlowMapItemCache.ValueOutputPin += _ConvertAnythingToTrigger1.DefaultInputPin;

        // The cache output is reduced to a signal, so the child never sees the flow map item.
        _ConvertAnythingToTrigger1.DefaultOutputPin += ClearSelectedSingleItemCacheInstance.TriggerIn;

        ClearSelectedSingleItemCacheInstance.TriggerOut += () => TriggerOut();

        // Flowchart wire removal skips the converter and goes straight into confirmation;
        // RemoveClicked is reached through the type name, so it is a static event.
        FlowChartWireItem.RemoveClicked += _ConfirmItemRemove.In;

        // SendCachedItem gets the shared ItemCache only through this event.
        _ItemCache.InstanceOut += _SendCachedItem.ItemCacheIn;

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
