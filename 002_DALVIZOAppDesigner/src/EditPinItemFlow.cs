/*
 * Passes a pin through the child values flow, applies the result with UpdatePinItem and writes it
 * through SetItemCache. Requests come from tree view edit clicks on step map and flow map pins and
 * from edit clicks and double clicks on flowchart step and flow pins. The written item is turned
 * back into a pin, then into a flow map item that two filters route into AppFlowMapItemCache, and
 * the cache output raises TriggerOut. Pin conversion errors are shown by PresentException and end
 * at the terminator.
 */
using System;
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Interfaces;
using DALVIZO.AppDesigner.Core.Patterns;
using DALVIZO.AppDesigner.WPF.Caches;
using DALVIZO.AppDesigner.WPF.ConvertTypes;
using DALVIZO.AppDesigner.WPF.EventHandler;
using DALVIZO.AppDesigner.WPF.Filters;
using DALVIZO.AppDesigner.WPF.FlowChartItems;
using DALVIZO.AppDesigner.WPF.Preparers;
using DALVIZO.AppDesigner.WPF.Presenters;
using DALVIZO.AppDesigner.WPF.Setters;
using DALVIZO.AppDesigner.WPF.TreeViewItems;
using DALVIZO.AppDesigner.WPF.TypeConverters;
using DALVIZO.AppDesigner.WPF.Updaters;

namespace DALVIZO.AppDesigner
{
public  class EditPinItemFlow
{
    public EditPinItemValuesFlow EditPinItemValuesFlowInstance { get; private set; }

    public StepMapPinTreeViewItem StepMapPinTreeViewItemInstance { get; set; }

    /// <summary>
    /// Two filter instances are needed because each has its own Out: the first feeds the parent
    /// conversion, the second feeds the cache directly, and sharing one would merge those paths.
    /// </summary>
    private FilterFlowMapItem _FilterFlowMapItem1 = null;
    private FilterFlowMapItem _FilterFlowMapItem2 = null;
    private UpdatePinItem _UpdatePinItem = null;
    private ConvertToFlowMapItem _ConvertToFlowMapItem = null;
    private AppFlowMapItemCache _AppFlowMapItemCache = null;
    private FlowChartStepPinItem _FlowChartStepPinItem = null;
    private FlowChartFlowPinItem _FlowChartFlowPinItem = null;
    private ConvertToParentFlowMapItem _ConvertToParentFlowMapItem = null;
    private SetItemCache _SetItemCache = null;
    private ConvertToPinItem _ConvertToPinItem = null;
    private PresentException _PresentException = null;
    private FlowMapPinTreeViewItem _FlowMapPinTreeViewItem = null;
    private ItemCache _ItemCache = null;

    public TaskAsynchronizer<AppPinItem , AppPinItem> _AsynchronizeQueueSingleTask = null;
    public ConvertToTrigger<AppFlowMapItem> _ConvertAnythingToTrigger1 = null;
    public Terminator<Exception> _TerminateAnything = null;

    public EditPinItemFlow()
    {
        EditPinItemValuesFlowInstance = new EditPinItemValuesFlow();
    }

    public void BuildInstances(AppBuilder appBuilder)
    {
        _FilterFlowMapItem1 = new FilterFlowMapItem();
        _FilterFlowMapItem2 = new FilterFlowMapItem();
        _UpdatePinItem = new UpdatePinItem();
        _ConvertToFlowMapItem = new ConvertToFlowMapItem();
        _AppFlowMapItemCache = new AppFlowMapItemCache();
        _FlowChartStepPinItem = appBuilder.SingleInstances.FlowChartStepPinItemInstance;
        _FlowChartFlowPinItem = appBuilder.SingleInstances.FlowChartFlowPinItemInstance;
        _ConvertToParentFlowMapItem = new ConvertToParentFlowMapItem();
        _SetItemCache = new SetItemCache();
        _ConvertToPinItem = new ConvertToPinItem();
        _PresentException = new PresentException();
        _FlowMapPinTreeViewItem = appBuilder.SingleInstances.FlowMapPinTreeViewItemInstance;
        _ItemCache = appBuilder.SingleInstances.ItemCacheInstance;
        // The edit flows build their asynchronizer with UnlockedTask, while the remove flows in
        // this program use QueueSingleTask.
        _AsynchronizeQueueSingleTask = new TaskAsynchronizer<AppPinItem , AppPinItem>(TaskLockOptions.UnlockedTask);
        _ConvertAnythingToTrigger1 = new ConvertToTrigger<AppFlowMapItem>();
        _TerminateAnything = new Terminator<Exception>();

        EditPinItemValuesFlowInstance.BuildInstances(appBuilder);
    }

    /// <summary>
    /// Requires BuildInstances first, since every private component wired here is null until then.
    /// Events reached through a type name, such as StepMapPinTreeViewItem.EditClicked, are static,
    /// so these subscriptions are on the class, not on the instance held in the matching field.
    /// </summary>
    public void BuildFlows()
    {
        StepMapPinTreeViewItem.EditClicked += EditPinItemValuesFlowInstance.DefaultInputPin;

        EditPinItemValuesFlowInstance.DefaultOutputPin += _AsynchronizeQueueSingleTask.DefaultInputPin;

        _AsynchronizeQueueSingleTask.DefaultOutputPin += _UpdatePinItem.In;

        _UpdatePinItem.Out += _SetItemCache.ItemIn;

        // _ConvertToFlowMapItem.Out gets three handlers across two filter instances; each raised
        // item is offered to all three in subscription order, and the filters decide which path it
        // takes.
        _ConvertToFlowMapItem.Out += _FilterFlowMapItem1.PassIsCodeStepItemThrough;

        _AppFlowMapItemCache.ValueOutputPin += _ConvertAnythingToTrigger1.DefaultInputPin;

        // The lambda reads TriggerOut only when the trigger fires, so handlers added to this class
        // after BuildFlows are still called.
        _ConvertAnythingToTrigger1.DefaultOutputPin += () => TriggerOut();

        FlowChartStepPinItem.EditClicked += EditPinItemValuesFlowInstance.DefaultInputPin;

        FlowChartFlowPinItem.EditClicked += EditPinItemValuesFlowInstance.DefaultInputPin;

        // Items passing the first filter reach the cache only after ConvertToParentFlowMapItem,
        // while the second filter's items go to the same cache input directly.
        _FilterFlowMapItem1.Out += _ConvertToParentFlowMapItem.FlowMapItemInputPin;

        _ConvertToFlowMapItem.Out += _FilterFlowMapItem2.PassIsFlowStepItemThrough;

        _ConvertToFlowMapItem.Out += _FilterFlowMapItem2.PassIsRootFlowItemThrough;

        _ConvertToParentFlowMapItem.DefaultOutputPin += _AppFlowMapItemCache.ValueInputPin;

        _SetItemCache.Out += _ConvertToPinItem.Item;

        // The exception path ends at the terminator and never raises TriggerOut.
        _ConvertToPinItem.ExceptionOut += _PresentException.In;

        _PresentException.Out += _TerminateAnything.DefaultInputPin;

        _ConvertToPinItem.PinItemOut += _ConvertToFlowMapItem.PinItem;

        _FilterFlowMapItem2.Out += _AppFlowMapItemCache.ValueInputPin;

        FlowMapPinTreeViewItem.EditClicked += EditPinItemValuesFlowInstance.DefaultInputPin;

        FlowChartStepPinItem.DoubleClicked += EditPinItemValuesFlowInstance.DefaultInputPin;

        FlowChartFlowPinItem.DoubleClicked += EditPinItemValuesFlowInstance.DefaultInputPin;

        // SetItemCache is handed the shared cache through this event, not through a field assigned
        // in this class.
        _ItemCache.InstanceOut += _SetItemCache.ItemCacheIn;

        // The child's own wiring comes last; its DefaultOutputPin was already connected above,
        // which needs only the object made in the constructor.
        EditPinItemValuesFlowInstance.BuildFlows();
    }

    public void Configure(object value)
    {
        EditPinItemValuesFlowInstance.Configure(value);
    }

    public void Initialize(object value)
    {
        EditPinItemValuesFlowInstance.Initialize(value);
    }

    public event Action TriggerOut;
}
}
