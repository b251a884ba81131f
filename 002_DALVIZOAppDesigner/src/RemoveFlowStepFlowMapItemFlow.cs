/*
 * Removes a flow step item after the user confirms, starting from one of four sources. These are
 * the shared remove button, which sends the currently cached item, and the static RemoveClicked
 * events of FlowChartStepItem, FlowMapStepTreeViewItem and StepMapPathTreeViewItem. All four meet
 * at FilterFlowMapItem, then ConfirmItemRemove, then an asynchronizer whose output feeds two
 * branches. One branch goes to RemoveItem, whose result becomes a signal through
 * ClearSelectedSingleItemCache to TriggerOut. The other converts to the parent flow map item,
 * caches it and ends at a terminator. BuildInstances must run before BuildFlows.
 */
using System;
using DALVIZO.AppBuilder.Generator;

namespace DALVIZO.AppDesigner
{
    #region Start of Editable Code RemoveFlowStepFlowMapItemFlow

    public class RemoveFlowStepFlowMapItemFlow
    {
    #region Sub Flow Prodecures - Start of Editable Code RemoveFlowStepFlowMapItemFlow

    /// <summary>
    /// Raised by the forwarding lambda from ClearSelectedSingleItemCache with no null check, so a
    /// parent must subscribe before any removal completes.
    /// </summary>
    public event Action TriggerOut;
    /// <summary>
    /// The only subflow, created in the constructor; its components are built later through
    /// BuildInstances.
    /// </summary>
    public ClearSelectedSingleItemCache ClearSelectedSingleItemCacheInstance { get; private set; }
    public DALVIZO.AppDesigner.WPF.TreeViewItems.FlowMapStepTreeViewItem FlowMapStepTreeViewItemInstance { get; set; }
    public DALVIZO.AppDesigner.WPF.TreeViewItems.StepMapPathTreeViewItem StepMapPathTreeViewItemInstance { get; set; }
    public RemoveFlowStepFlowMapItemFlow()
    {
      ClearSelectedSingleItemCacheInstance = new ClearSelectedSingleItemCache();
    }

    #region Instances Area - Start of Editable Code RemoveFlowStepFlowMapItemFlow

    #region TypeConverter Instance - Start of Editable Code RemoveFlowStepFlowMapItemFlow

    /// <summary>
    /// Two converter instances are needed because each is wired to a different source. This one
    /// turns what SendCachedItem sends after a button click into a flow map item for the filter.
    /// </summary>
    private DALVIZO.AppDesigner.WPF.TypeConverters.ConvertToFlowMapItem _ConvertToFlowMapItem1 = null;
    #endregion TypeConverter Instance - End of Editable Code RemoveFlowStepFlowMapItemFlow

    #region TypeConverter Instance - Start of Editable Code RemoveFlowStepFlowMapItemFlow

    /// <summary>
    /// The second converter takes the confirmed item from the asynchronizer and feeds the
    /// parent-item branch, separate from the button path above.
    /// </summary>
    private DALVIZO.AppDesigner.WPF.TypeConverters.ConvertToFlowMapItem _ConvertToFlowMapItem2 = null;
    #endregion TypeConverter Instance - End of Editable Code RemoveFlowStepFlowMapItemFlow

    #region _Sender Instance - Start of Editable Code RemoveFlowStepFlowMapItemFlow

    /// <summary>
    /// Read from appBuilder.SingleInstances rather than created here; this flow uses only its
    /// RemoveButtonControl event.
    /// </summary>
    private DALVIZO.AppDesigner.WPF.Senders.SendUIControls _SendUIControls = null;
    #endregion _Sender Instance - End of Editable Code RemoveFlowStepFlowMapItemFlow

    #region EventHandler Instance - Start of Editable Code RemoveFlowStepFlowMapItemFlow

    /// <summary>
    /// Turns the remove button event into a call on SendCachedItem.TriggerIn.
    /// </summary>
    private DALVIZO.AppDesigner.WPF.EventHandler.HandleButtonClickEvent _HandleButtonClickEvent = null;
    #endregion EventHandler Instance - End of Editable Code RemoveFlowStepFlowMapItemFlow

    #region _Sender Instance - Start of Editable Code RemoveFlowStepFlowMapItemFlow

    /// <summary>
    /// Sends an item when TriggerIn is called. What it sends comes from whatever the shared
    /// ItemCache has pushed into ItemCacheIn, so the button path sends nothing useful until that
    /// cache has delivered an item.
    /// </summary>
    private DALVIZO.AppDesigner.WPF.Senders.SendCachedItem _SendCachedItem = null;
    #endregion _Sender Instance - End of Editable Code RemoveFlowStepFlowMapItemFlow

    #region FilterValueBase Instance - Start of Editable Code RemoveFlowStepFlowMapItemFlow

    /// <summary>
    /// Meeting point of all four entry paths; only what leaves through its Out reaches the
    /// confirmation step.
    /// </summary>
    private DALVIZO.AppDesigner.WPF.Filters.FilterFlowMapItem _FilterFlowMapItem = null;
    #endregion FilterValueBase Instance - End of Editable Code RemoveFlowStepFlowMapItemFlow

    #region Confirmer Instance - Start of Editable Code RemoveFlowStepFlowMapItemFlow

    /// <summary>
    /// Placed before the asynchronizer, so neither branch after it runs unless the confirmer's Out
    /// fires.
    /// </summary>
    private DALVIZO.AppDesigner.WPF.Confirmers.ConfirmItemRemove _ConfirmItemRemove = null;
    #endregion Confirmer Instance - End of Editable Code RemoveFlowStepFlowMapItemFlow

    #region Remove Instance - Start of Editable Code RemoveFlowStepFlowMapItemFlow

    /// <summary>
    /// The result of RemoveItem is not used as data later on; it is turned into a trigger.
    /// </summary>
    private DALVIZO.AppDesigner.WPF.Removers.RemoveItem _RemoveItem = null;
    #endregion Remove Instance - End of Editable Code RemoveFlowStepFlowMapItemFlow

    #region TypeConverter Instance - Start of Editable Code RemoveFlowStepFlowMapItemFlow

    /// <summary>
    /// Takes a flow map item on FlowMapItemInputPin and emits on DefaultOutputPin into the private
    /// cache.
    /// </summary>
    private DALVIZO.AppDesigner.WPF.ConvertTypes.ConvertToParentFlowMapItem _ConvertToParentFlowMapItem = null;
    #endregion TypeConverter Instance - End of Editable Code RemoveFlowStepFlowMapItemFlow

    #region Cache Instance - Start of Editable Code RemoveFlowStepFlowMapItemFlow

    /// <summary>
    /// In this flow the cache output goes only to the terminator; here the trigger comes from
    /// RemoveItem, not from the cache.
    /// </summary>
    private DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItemCache _AppFlowMapItemCache = null;
    #endregion Cache Instance - End of Editable Code RemoveFlowStepFlowMapItemFlow

    #region Subscriber Instance - Start of Editable Code RemoveFlowStepFlowMapItemFlow

    private DALVIZO.AppDesigner.WPF.FlowChartItems.FlowChartStepItem _FlowChartStepItem = null;
    #endregion Subscriber Instance - End of Editable Code RemoveFlowStepFlowMapItemFlow

    #region Cache Instance - Start of Editable Code RemoveFlowStepFlowMapItemFlow

    /// <summary>
    /// The shared item cache from appBuilder.SingleInstances; its InstanceOut is the only input
    /// that feeds SendCachedItem.
    /// </summary>
    private DALVIZO.AppDesigner.WPF.Caches.ItemCache _ItemCache = null;
    #endregion Cache Instance - End of Editable Code RemoveFlowStepFlowMapItemFlow

    #region TaskInstance - Start of Editable Code RemoveFlowStepFlowMapItemFlow

    /// <summary>
    /// Typed on IItem rather than AppFlowMapItem, so the confirmed item reaches both branches
    /// through the interface, and each branch converts or removes it separately.
    /// </summary>
    public DALVIZO.AppDesigner.Core.Patterns.TaskAsynchronizer<DALVIZO.AppDesigner.Contracts.Interfaces.IItem> _AsynchronizeQueueSingleTask = null;
    #endregion TaskInstance - End of Editable Code RemoveFlowStepFlowMapItemFlow

    #region Trigger Instance - Start of Editable Code RemoveFlowStepFlowMapItemFlow

    /// <summary>
    /// IItem-typed because it is fed from RemoveItem.Out.
    /// </summary>
    public DALVIZO.AppDesigner.Core.Patterns.ConvertToTrigger<DALVIZO.AppDesigner.Contracts.Interfaces.IItem> _ConvertAnythingToTrigger1 = null;
    #endregion Trigger Instance - End of Editable Code RemoveFlowStepFlowMapItemFlow

    #region Terminator Method Instance - Start of Editable Code RemoveFlowStepFlowMapItemFlow

    /// <summary>
    /// Ends the parent-item branch after the cache, so the cached parent produces no further
    /// signal.
    /// </summary>
    public DALVIZO.AppDesigner.Core.Patterns.Terminator<DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItem> _TerminateAnything = null;
    #endregion Terminator Method Instance - End of Editable Code RemoveFlowStepFlowMapItemFlow
    #endregion Instances Area - End of Editable Code RemoveFlowStepFlowMapItemFlow

    #region BuildInstances Function - Start of Editable Code RemoveFlowStepFlowMapItemFlow

    /// <summary>
    /// Three components come from appBuilder.SingleInstances: _SendUIControls, _FlowChartStepItem
    /// and _ItemCache. Every other component is a new object owned by this flow.
    /// </summary>
    public void BuildInstances(AppBuilder appBuilder)
    {
      #region TypeConverter Instance Assignments Area - Start of Editable Code RemoveFlowStepFlowMapItemFlow

      _ConvertToFlowMapItem1 = new DALVIZO.AppDesigner.WPF.TypeConverters.ConvertToFlowMapItem();
      #endregion TypeConverter Instance Assignments Area - End of Editable Code RemoveFlowStepFlowMapItemFlow
      

      #region TypeConverter Instance Assignments Area - Start of Editable Code RemoveFlowStepFlowMapItemFlow

      _ConvertToFlowMapItem2 = new DALVIZO.AppDesigner.WPF.TypeConverters.ConvertToFlowMapItem();
      #endregion TypeConverter Instance Assignments Area - End of Editable Code RemoveFlowStepFlowMapItemFlow
      
      #region _Sender Instance Assignments Area - Start of Editable Code RemoveFlowStepFlowMapItemFlow
      _SendUIControls = appBuilder.SingleInstances.SendUIControlsInstance;
      #endregion _Sender Instance Assignments Area - End of Editable Code RemoveFlowStepFlowMapItemFlow
      
      #region EventHandler Instance Assignments Area - Start of Editable Code RemoveFlowStepFlowMapItemFlow

      _HandleButtonClickEvent = new DALVIZO.AppDesigner.WPF.EventHandler.HandleButtonClickEvent();
      #endregion EventHandler Instance Assignments Area - End of Editable Code RemoveFlowStepFlowMapItemFlow
      
      #region _Sender Instance Assignments Area - Start of Editable Code RemoveFlowStepFlowMapItemFlow

      _SendCachedItem = new DALVIZO.AppDesigner.WPF.Senders.SendCachedItem();
      #endregion _Sender Instance Assignments Area - End of Editable Code RemoveFlowStepFlowMapItemFlow
      
      #region FilterValueBase Instance Assignments Area - Start of Editable Code RemoveFlowStepFlowMapItemFlow

      _FilterFlowMapItem = new DALVIZO.AppDesigner.WPF.Filters.FilterFlowMapItem();
      #endregion FilterValueBase Instance Assignments Area - End of Editable Code RemoveFlowStepFlowMapItemFlow
      
      #region Confirmer Instance Assignments Area - Start of Editable Code RemoveFlowStepFlowMapItemFlow

      _ConfirmItemRemove = new DALVIZO.AppDesigner.WPF.Confirmers.ConfirmItemRemove();
      #endregion Confirmer Instance Assignments Area - End of Editable Code RemoveFlowStepFlowMapItemFlow
      
      #region Remove Instance Assignments Area - Start of Editable Code RemoveFlowStepFlowMapItemFlow

      _RemoveItem = new DALVIZO.AppDesigner.WPF.Removers.RemoveItem();
      #endregion Remove Instance Assignments Area - End of Editable Code RemoveFlowStepFlowMapItemFlow
      
      #region TypeConverter Instance Assignments Area - Start of Editable Code RemoveFlowStepFlowMapItemFlow

      _ConvertToParentFlowMapItem = new DALVIZO.AppDesigner.WPF.ConvertTypes.ConvertToParentFlowMapItem();
      #endregion TypeConverter Instance Assignments Area - End of Editable Code RemoveFlowStepFlowMapItemFlow
      
      #region Cache Instance Assignments Area - Start of Editable Code RemoveFlowStepFlowMapItemFlow

      _AppFlowMapItemCache = new DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItemCache();
      #endregion Cache Instance Assignments Area - End of Editable Code RemoveFlowStepFlowMapItemFlow
      
      #region Subscriber Instance Assignments Area - Start of Editable Code RemoveFlowStepFlowMapItemFlow
      _FlowChartStepItem = appBuilder.SingleInstances.FlowChartStepItemInstance;
      #endregion Subscriber Instance Assignments Area - End of Editable Code RemoveFlowStepFlowMapItemFlow
      
      #region Cache Instance Assignments Area - Start of Editable Code RemoveFlowStepFlowMapItemFlow
      _ItemCache = appBuilder.SingleInstances.ItemCacheInstance;
      #endregion Cache Instance Assignments Area - End of Editable Code RemoveFlowStepFlowMapItemFlow
      
      #region Asynchronizer Assignment - Start of Editable Code RemoveFlowStepFlowMapItemFlow

      _AsynchronizeQueueSingleTask = new DALVIZO.AppDesigner.Core.Patterns.TaskAsynchronizer<DALVIZO.AppDesigner.Contracts.Interfaces.IItem>(DALVIZO.AppDesigner.Core.Patterns.TaskLockOptions.UnlockedTask);
      #endregion Asynchronizer Assignment - End of Editable Code RemoveFlowStepFlowMapItemFlow
      
      #region Trigger Instances - Start of Editable Code RemoveFlowStepFlowMapItemFlow
      _ConvertAnythingToTrigger1 = new DALVIZO.AppDesigner.Core.Patterns.ConvertToTrigger<DALVIZO.AppDesigner.Contracts.Interfaces.IItem>();
      #endregion Trigger Instances - End of Editable Code RemoveFlowStepFlowMapItemFlow
      
      #region Terminator Registration Instance - Start of Editable Code RemoveFlowStepFlowMapItemFlow

      _TerminateAnything = new DALVIZO.AppDesigner.Core.Patterns.Terminator<DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItem>();
      #endregion Terminator Registration Instance - End of Editable Code RemoveFlowStepFlowMapItemFlow
      
      #region Sub Flow Builders - Start of Editable Code RemoveFlowStepFlowMapItemFlow
      // The subflow is built last, after this flow's own fields are assigned.
      ClearSelectedSingleItemCacheInstance.BuildInstances(appBuilder);
      #endregion Sub Flow Builders - End of Editable Code RemoveFlowStepFlowMapItemFlow
    }

    #endregion BuildInstances Function - End of Editable Code RemoveFlowStepFlowMapItemFlow

    #region BuildFlows Function - Start of Editable Code RemoveFlowStepFlowMapItemFlow

    /// <summary>
    /// Subscriptions are not listed in data order. The asynchronizer's DefaultOutputPin gets two
    /// handlers here, so their relative order matters. Calling this method twice would add every
    /// handler again, including those on the three static events.
    /// </summary>
    public void BuildFlows()
    {
      
      #region Sender Functions - Start of Editable Code RemoveFlowStepFlowMapItemFlow
      // Button entry path: the shared sender's RemoveButtonControl event reaches the click
      // handler.
      _SendUIControls.RemoveButtonControl += _HandleButtonClickEvent.In;
      #endregion Sender Functions - End of Editable Code RemoveFlowStepFlowMapItemFlow

      #region EventHandlerFunctions - Start of Editable Code RemoveFlowStepFlowMapItemFlow
      // A click does not carry the item itself; it only asks SendCachedItem to send what it holds.
      _HandleButtonClickEvent.Out += _SendCachedItem.TriggerIn;
      #endregion EventHandlerFunctions - End of Editable Code RemoveFlowStepFlowMapItemFlow

      #region _Sender Functions - Start of Editable Code RemoveFlowStepFlowMapItemFlow
      // The item sent after a click is converted to a flow map item before filtering, so the
      // filter sees the same kind of input as the click events wired further down.
      _SendCachedItem.Out += _ConvertToFlowMapItem1.Item;
      #endregion _Sender Functions - End of Editable Code RemoveFlowStepFlowMapItemFlow
      
      #region TypeConverter Functions - Start of Editable Code RemoveFlowStepFlowMapItemFlow
      // The button path enters the same filter method that the three static RemoveClicked events
      // use.
      _ConvertToFlowMapItem1.Out += _FilterFlowMapItem.PassIsFlowStepItemThrough;
      #endregion TypeConverter Functions - End of Editable Code RemoveFlowStepFlowMapItemFlow
      
      #region FilterFunctions - Start of Editable Code RemoveFlowStepFlowMapItemFlow

      // Every item the filter lets through goes to confirmation first.
      _FilterFlowMapItem.Out += _ConfirmItemRemove.In;
      #endregion FilterFunctions - End of Editable Code RemoveFlowStepFlowMapItemFlow

      #region Confirmer Functions - Start of Editable Code RemoveFlowStepFlowMapItemFlow

      // Only confirmed items enter the asynchronizer, and from there both branches.
      _ConfirmItemRemove.Out += _AsynchronizeQueueSingleTask.DefaultInputPin;
      #endregion Confirmer Functions - End of Editable Code RemoveFlowStepFlowMapItemFlow

      #region TaskFunctions - Start of Editable Code RemoveFlowStepFlowMapItemFlow

      // First handler on the asynchronizer's output: the parent-item branch starts with the second
      // converter.
      _AsynchronizeQueueSingleTask.DefaultOutputPin += _ConvertToFlowMapItem2.Item;
      #endregion TaskFunctions - End of Editable Code RemoveFlowStepFlowMapItemFlow
      
      #region Remove Functions - Start of Editable Code RemoveFlowStepFlowMapItemFlow

      // RemoveItem's output only starts the completion signal.
      _RemoveItem.Out += _ConvertAnythingToTrigger1.DefaultInputPin;
      #endregion Remove Functions - End of Editable Code RemoveFlowStepFlowMapItemFlow
      
      #region TypeConverter Functions - Start of Editable Code RemoveFlowStepFlowMapItemFlow

      // The parent flow map item is stored in the private cache.
      _ConvertToParentFlowMapItem.DefaultOutputPin += _AppFlowMapItemCache.ValueInputPin;
      #endregion TypeConverter Functions - End of Editable Code RemoveFlowStepFlowMapItemFlow
      
      #region Cache Functions - Start of Editable Code RemoveFlowStepFlowMapItemFlow

      // The cached parent goes to the terminator and goes no further.
      _AppFlowMapItemCache.ValueOutputPin += _TerminateAnything.DefaultInputPin;
      #endregion Cache Functions - End of Editable Code RemoveFlowStepFlowMapItemFlow
      
      #region TerminateFunctions - Start of Editable Code RemoveFlowStepFlowMapItemFlow

      // The trigger from RemoveItem enters ClearSelectedSingleItemCache, the only route to this
      // flow's TriggerOut.
      _ConvertAnythingToTrigger1.DefaultOutputPin += ClearSelectedSingleItemCacheInstance.TriggerIn;
      #endregion TerminateFunctions - End of Editable Code RemoveFlowStepFlowMapItemFlow

      #region Sub Flow Functions - Start of Editable Code RemoveFlowStepFlowMapItemFlow
      // The lambda reads TriggerOut when it runs, so handlers added later by a parent are still
      // reached.
      ClearSelectedSingleItemCacheInstance.TriggerOut += () => TriggerOut();
      #endregion Sub Flow Functions - End of Editable Code RemoveFlowStepFlowMapItemFlow
      
      #region TypeConverterFunctions - Start of Editable Code RemoveFlowStepFlowMapItemFlow

      // Completes the parent-item branch: converted flow map item to parent converter to cache to
      // terminator.
      _ConvertToFlowMapItem2.Out += _ConvertToParentFlowMapItem.FlowMapItemInputPin;
      #endregion TypeConverterFunctions - End of Editable Code RemoveFlowStepFlowMapItemFlow

      #region TriggerSubscribers - Start of Editable Code RemoveFlowStepFlowMapItemFlow

      // Reached through the type name, so this is a static event and a remove click on any
      // FlowChartStepItem goes to this filter; it does not go through the _FlowChartStepItem
      // field.
      DALVIZO.AppDesigner.WPF.FlowChartItems.FlowChartStepItem.RemoveClicked += _FilterFlowMapItem.PassIsFlowStepItemThrough;
      #endregion TriggerSubscribers - End of Editable Code RemoveFlowStepFlowMapItemFlow

      #region FlowItemSubFlow - Start of Editable Code RemoveFlowStepFlowMapItemFlow

      // Second handler on the same DefaultOutputPin, added after the converter. For a multicast
      // delegate, handlers run in the order they were added, which puts the parent-item branch
      // ahead of RemoveItem.In; moving this line changes that order.
      _AsynchronizeQueueSingleTask.DefaultOutputPin += _RemoveItem.In;
      #endregion FlowItemSubFlow - End of Editable Code RemoveFlowStepFlowMapItemFlow

      #region TriggerSubscribers - Start of Editable Code RemoveFlowStepFlowMapItemFlow

      // Static event: remove clicks on any FlowMapStepTreeViewItem reach the same filter method.
      DALVIZO.AppDesigner.WPF.TreeViewItems.FlowMapStepTreeViewItem.RemoveClicked += _FilterFlowMapItem.PassIsFlowStepItemThrough;

      // Static event: remove clicks on any StepMapPathTreeViewItem reach the same filter method.
      DALVIZO.AppDesigner.WPF.TreeViewItems.StepMapPathTreeViewItem.RemoveClicked += _FilterFlowMapItem.PassIsFlowStepItemThrough;
      #endregion TriggerSubscribers - End of Editable Code RemoveFlowStepFlowMapItemFlow
      
      #region InstanceCacheSubscriptions - Start of Editable Code RemoveFlowStepFlowMapItemFlow

      // The only connection that feeds SendCachedItem, so the remove button path depends on it.
      _ItemCache.InstanceOut += _SendCachedItem.ItemCacheIn;
      #endregion InstanceCacheSubscriptions - End of Editable Code RemoveFlowStepFlowMapItemFlow

      #region Sub Flow Propagation - Start of Editable Code RemoveFlowStepFlowMapItemFlow
      // The subflow connects its own pins here, after this flow has attached to its TriggerIn and
      // TriggerOut.
      ClearSelectedSingleItemCacheInstance.BuildFlows();
      #endregion Sub Flow Propagation - End of Editable Code RemoveFlowStepFlowMapItemFlow
    }
    #endregion BuildFlows Function - End of Editable Code RemoveFlowStepFlowMapItemFlow

    #region Configure Flow - Start of Editable Code RemoveFlowStepFlowMapItemFlow

    /// <summary>
    /// Passes value unchanged to the subflow; this flow keeps nothing from it.
    /// </summary>
    public void Configure(object value)
    {
      #region Sub Flow Configuration - Start of Editable Code RemoveFlowStepFlowMapItemFlow
      ClearSelectedSingleItemCacheInstance.Configure(value);
      #endregion Sub Flow Configuration - End of Editable Code RemoveFlowStepFlowMapItemFlow
    }
    #endregion Configure Flow - End of Editable Code RemoveFlowStepFlowMapItemFlow

    #region Initialize Flow - Start of Editable Code RemoveFlowStepFlowMapItemFlow

    /// <summary>
    /// Same forwarding as Configure, to the single subflow.
    /// </summary>
    public void Initialize(object value)
    {
      #region Sub Flow Initialization - Start of Editable Code RemoveFlowStepFlowMapItemFlow
      ClearSelectedSingleItemCacheInstance.Initialize(value);
      #endregion Sub Flow Initialization - End of Editable Code RemoveFlowStepFlowMapItemFlow
    }
    #endregion Initialize Flow - End of Editable Code RemoveFlowStepFlowMapItemFlow
    #endregion Sub Flow Prodecures - End of Editable Code RemoveFlowStepFlowMapItemFlow
  }
  #endregion End of Editable Code RemoveFlowStepFlowMapItemFlow
}
