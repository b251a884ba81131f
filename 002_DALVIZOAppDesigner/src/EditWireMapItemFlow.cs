/*
 * Handles a double click on a flowchart wire: the wire goes through the child values flow and the
 * task asynchronizer, is applied by UpdateWireMapItem and written through SetItemCache, and the
 * written item raises TriggerOut. Unlike the pin edit, no flow map item is looked up afterwards
 * and no exception path is wired. BuildInstances must run before BuildFlows, since the wiring uses
 * the components it creates.
 */
using System;
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Interfaces;
using DALVIZO.AppDesigner.Core.Patterns;
using DALVIZO.AppDesigner.WPF.Caches;
using DALVIZO.AppDesigner.WPF.Filters;
using DALVIZO.AppDesigner.WPF.FlowChartItems;
using DALVIZO.AppDesigner.WPF.Setters;
using DALVIZO.AppDesigner.WPF.TreeViewItems;
using DALVIZO.AppDesigner.WPF.TypeConverters;
using DALVIZO.AppDesigner.WPF.Updaters;

namespace DALVIZO.AppDesigner
{
public  class EditWireMapItemFlow
{
    public EditWireMapItemValuesFlow EditWireMapItemValuesFlowInstance { get; private set; }

    private FlowChartWireItem _FlowChartWireItem = null;
    private UpdateWireMapItem _UpdateWireMapItem = null;
    private SetItemCache _SetItemCache = null;
    private ItemCache _ItemCache = null;

    public TaskAsynchronizer<AppWireMapItem , AppWireMapItem> _AsynchronizeQueueSingleTask = null;
    public ConvertToTrigger<IItem> _ConvertAnythingToTrigger1 = null;

    public EditWireMapItemFlow()
    {
        EditWireMapItemValuesFlowInstance = new EditWireMapItemValuesFlow();
    }

    public void BuildInstances(AppBuilder appBuilder)
    {
        _FlowChartWireItem = appBuilder.SingleInstances.FlowChartWireItemInstance;
        _UpdateWireMapItem = new UpdateWireMapItem();
        _SetItemCache = new SetItemCache();
        _ItemCache = appBuilder.SingleInstances.ItemCacheInstance;
        _AsynchronizeQueueSingleTask = new TaskAsynchronizer<AppWireMapItem , AppWireMapItem>(TaskLockOptions.UnlockedTask);
        _ConvertAnythingToTrigger1 = new ConvertToTrigger<IItem>();

        EditWireMapItemValuesFlowInstance.BuildInstances(appBuilder);
    }

    public void BuildFlows()
    {
        // DoubleClicked is reached through the type name, so it is a static event; it is this
        // flow's only entry point.
        FlowChartWireItem.DoubleClicked += EditWireMapItemValuesFlowInstance.DefaultInputPin;

        _AsynchronizeQueueSingleTask.DefaultOutputPin += _UpdateWireMapItem.In;

        EditWireMapItemValuesFlowInstance.DefaultOutputPin += _AsynchronizeQueueSingleTask.DefaultInputPin;

        _UpdateWireMapItem.Out += _SetItemCache.ItemIn;

        // The lambda reads TriggerOut only when fired, so subscribers added after BuildFlows are
        // reached.
        _ConvertAnythingToTrigger1.DefaultOutputPin += () => TriggerOut();

        _SetItemCache.Out += _ConvertAnythingToTrigger1.DefaultInputPin;

        // Hands the shared ItemCache to this flow's own SetItemCache; the pin edit flow subscribes
        // its separate SetItemCache to the same event.
        _ItemCache.InstanceOut += _SetItemCache.ItemCacheIn;

        EditWireMapItemValuesFlowInstance.BuildFlows();
    }

    public void Configure(object value)
    {
        EditWireMapItemValuesFlowInstance.Configure(value);
    }

    public void Initialize(object value)
    {
        EditWireMapItemValuesFlowInstance.Initialize(value);
    }

    public event Action TriggerOut;
}
}
