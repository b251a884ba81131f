/*
 * Wires the add-new-root-flow button to a chain that prepares a new flow map item, lets a subflow
 * edit its values, adds it through AddFlowMapItem and finally raises TriggerOut. Data moves only
 * through event subscriptions. The shared sender's AddNewRootFlowControl reaches the click
 * handler, then the preparer, EditFlowMapItemValuesFlow, a splitter, an asynchronizer, the adder,
 * a private cache, a trigger converter and ClearSelectedSingleItemCache, whose TriggerOut is
 * forwarded. BuildInstances must run before BuildFlows, because BuildFlows subscribes to members
 * of fields that stay null until BuildInstances fills them. Configure and Initialize only pass
 * their argument on to the two subflows.
 */
using System;
using DALVIZO.AppBuilder.Generator;

namespace DALVIZO.AppDesigner
{
    #region Start of Editable Code AddNewRootFlowMapItemFlow

    /// <summary>
    /// Only the two subflow properties are built in the constructor; every other component field is
    /// created or fetched in BuildInstances and connected in BuildFlows.
    /// </summary>
    public class AddNewRootFlowMapItemFlow
    {
    #region Sub Flow Prodecures - Start of Editable Code AddNewRootFlowMapItemFlow

    /// <summary>
    /// Raised by the forwarding lambda in BuildFlows when ClearSelectedSingleItemCache signals.
    /// That lambda calls TriggerOut() with no null check, so a subscriber must be attached before a
    /// click travels the whole chain, or the call throws NullReferenceException.
    /// </summary>
    public event Action TriggerOut;
    /// <summary>
    /// The private setter means this same object receives every BuildInstances, BuildFlows,
    /// Configure and Initialize call made on this flow.
    /// </summary>
    public EditFlowMapItemValuesFlow EditFlowMapItemValuesFlowInstance { get; private set; }
    public ClearSelectedSingleItemCache ClearSelectedSingleItemCacheInstance { get; private set; }
    /// <summary>
    /// Only the subflow objects exist after construction; their own parts stay unbuilt until
    /// BuildInstances passes appBuilder down to them.
    /// </summary>
    public AddNewRootFlowMapItemFlow()
    {
      EditFlowMapItemValuesFlowInstance = new EditFlowMapItemValuesFlow();
      ClearSelectedSingleItemCacheInstance = new ClearSelectedSingleItemCache();
    }

    #region Instances Area - Start of Editable Code AddNewRootFlowMapItemFlow

    #region _Sender Instance - Start of Editable Code AddNewRootFlowMapItemFlow

    /// <summary>
    /// Not constructed by this flow but read from appBuilder.SingleInstances, the same property
    /// that RemoveFlowStepFlowMapItemFlow reads to attach its own handler.
    /// </summary>
    private DALVIZO.AppDesigner.WPF.Senders.SendUIControls _SendUIControls = null;
    #endregion _Sender Instance - End of Editable Code AddNewRootFlowMapItemFlow

    #region EventHandler Instance - Start of Editable Code AddNewRootFlowMapItemFlow

    private DALVIZO.AppDesigner.WPF.EventHandler.HandleButtonClickEvent _HandleButtonClickEvent = null;
    #endregion EventHandler Instance - End of Editable Code AddNewRootFlowMapItemFlow

    #region Preparer Instance - Start of Editable Code AddNewRootFlowMapItemFlow

    private DALVIZO.AppDesigner.WPF.Preparers.PrepareNewFlowMapItem _PrepareNewFlowMapItem = null;
    #endregion Preparer Instance - End of Editable Code AddNewRootFlowMapItemFlow

    #region Splitter Instance - Start of Editable Code AddNewRootFlowMapItemFlow

    private DALVIZO.AppDesigner.WPF.Splitters.SplitTwoFlowMapItems _SplitTwoFlowMapItems = null;
    #endregion Splitter Instance - End of Editable Code AddNewRootFlowMapItemFlow

    #region Adder Instance - Start of Editable Code AddNewRootFlowMapItemFlow

    private DALVIZO.AppDesigner.WPF.Adders.AddFlowMapItem _AddFlowMapItem = null;
    #endregion Adder Instance - End of Editable Code AddNewRootFlowMapItemFlow

    #region Cache Instance - Start of Editable Code AddNewRootFlowMapItemFlow

    private DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItemCache _AppFlowMapItemCache = null;
    #endregion Cache Instance - End of Editable Code AddNewRootFlowMapItemFlow

    #region TaskInstance - Start of Editable Code AddNewRootFlowMapItemFlow

    /// <summary>
    /// Typed on AppFlowMapItem, the item type carried from the splitter's second output to the
    /// adder in BuildFlows.
    /// </summary>
    public DALVIZO.AppDesigner.Core.Patterns.TaskAsynchronizer<DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItem> _AsynchronizeQueueSingleTask = null;
    #endregion TaskInstance - End of Editable Code AddNewRootFlowMapItemFlow

    #region Trigger Instance - Start of Editable Code AddNewRootFlowMapItemFlow

    /// <summary>
    /// Fed by the cache's ValueOutputPin; from this converter on, only a signal travels, no item.
    /// </summary>
    public DALVIZO.AppDesigner.Core.Patterns.ConvertToTrigger<DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItem> _ConvertAnythingToTrigger1 = null;
    #endregion Trigger Instance - End of Editable Code AddNewRootFlowMapItemFlow

    #region Terminator Method Instance - Start of Editable Code AddNewRootFlowMapItemFlow

    /// <summary>
    /// Receives whatever the splitter emits on OutputPin1, so that branch ends here and never
    /// reaches the adder.
    /// </summary>
    public DALVIZO.AppDesigner.Core.Patterns.Terminator<DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItem> _TerminateAnything = null;
    #endregion Terminator Method Instance - End of Editable Code AddNewRootFlowMapItemFlow
    #endregion Instances Area - End of Editable Code AddNewRootFlowMapItemFlow

    #region BuildInstances Function - Start of Editable Code AddNewRootFlowMapItemFlow

    /// <summary>
    /// Must run once before BuildFlows, since every component field starts as null. Only
    /// _SendUIControls is fetched from appBuilder; every other component is a new object owned by
    /// this flow.
    /// </summary>
    public void BuildInstances(AppBuilder appBuilder)
    {
      #region _Sender Instance Assignments Area - Start of Editable Code AddNewRootFlowMapItemFlow
      _SendUIControls = appBuilder.SingleInstances.SendUIControlsInstance;
      #endregion _Sender Instance Assignments Area - End of Editable Code AddNewRootFlowMapItemFlow
      
      #region EventHandler Instance Assignments Area - Start of Editable Code AddNewRootFlowMapItemFlow

      _HandleButtonClickEvent = new DALVIZO.AppDesigner.WPF.EventHandler.HandleButtonClickEvent();
      #endregion EventHandler Instance Assignments Area - End of Editable Code AddNewRootFlowMapItemFlow
      
      #region Preparer Instance Assignments Area - Start of Editable Code AddNewRootFlowMapItemFlow

      _PrepareNewFlowMapItem = new DALVIZO.AppDesigner.WPF.Preparers.PrepareNewFlowMapItem();
      #endregion Preparer Instance Assignments Area - End of Editable Code AddNewRootFlowMapItemFlow
      
      #region Splitter Instance Assignments Area - Start of Editable Code AddNewRootFlowMapItemFlow

      _SplitTwoFlowMapItems = new DALVIZO.AppDesigner.WPF.Splitters.SplitTwoFlowMapItems();
      #endregion Splitter Instance Assignments Area - End of Editable Code AddNewRootFlowMapItemFlow
      
      #region Adder Instance Assignments Area - Start of Editable Code AddNewRootFlowMapItemFlow

      _AddFlowMapItem = new DALVIZO.AppDesigner.WPF.Adders.AddFlowMapItem();
      #endregion Adder Instance Assignments Area - End of Editable Code AddNewRootFlowMapItemFlow
      
      #region Cache Instance Assignments Area - Start of Editable Code AddNewRootFlowMapItemFlow

      // A separate AppFlowMapItemCache object for this flow; the other flows create their own
      // instances.
      _AppFlowMapItemCache = new DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItemCache();
      #endregion Cache Instance Assignments Area - End of Editable Code AddNewRootFlowMapItemFlow
      
      #region Asynchronizer Assignment - Start of Editable Code AddNewRootFlowMapItemFlow

      // TaskLockOptions.UnlockedTask, with this flow's own asynchronizer instance. No lock is shared with
      // the other flows.
      _AsynchronizeQueueSingleTask = new DALVIZO.AppDesigner.Core.Patterns.TaskAsynchronizer<DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItem>(DALVIZO.AppDesigner.Core.Patterns.TaskLockOptions.UnlockedTask);
      #endregion Asynchronizer Assignment - End of Editable Code AddNewRootFlowMapItemFlow
      
      #region Trigger Instances - Start of Editable Code AddNewRootFlowMapItemFlow
      _ConvertAnythingToTrigger1 = new DALVIZO.AppDesigner.Core.Patterns.ConvertToTrigger<DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItem>();
      #endregion Trigger Instances - End of Editable Code AddNewRootFlowMapItemFlow
      
      #region Terminator Registration Instance - Start of Editable Code AddNewRootFlowMapItemFlow

      _TerminateAnything = new DALVIZO.AppDesigner.Core.Patterns.Terminator<DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItem>();
      #endregion Terminator Registration Instance - End of Editable Code AddNewRootFlowMapItemFlow
      
      #region Sub Flow Builders - Start of Editable Code AddNewRootFlowMapItemFlow
      // Subflows receive the same appBuilder after this flow's own fields are assigned.
      EditFlowMapItemValuesFlowInstance.BuildInstances(appBuilder);
      ClearSelectedSingleItemCacheInstance.BuildInstances(appBuilder);
      #endregion Sub Flow Builders - End of Editable Code AddNewRootFlowMapItemFlow
    }

    #endregion BuildInstances Function - End of Editable Code AddNewRootFlowMapItemFlow

    #region BuildFlows Function - Start of Editable Code AddNewRootFlowMapItemFlow

    /// <summary>
    /// Subscribes every link from the UI event down to TriggerOut. Calling it a second time adds
    /// each handler again, so a single click would then run the chain twice.
    /// </summary>
    public void BuildFlows()
    {
      
      #region Sender Functions - Start of Editable Code AddNewRootFlowMapItemFlow
      // Entry point: the shared sender's AddNewRootFlowControl event starts the whole chain.
      _SendUIControls.AddNewRootFlowControl += _HandleButtonClickEvent.In;
      #endregion Sender Functions - End of Editable Code AddNewRootFlowMapItemFlow

      #region EventHandlerFunctions - Start of Editable Code AddNewRootFlowMapItemFlow
      // The click handler's Out goes to the preparer's NewRootFlowMapItem, whose output is the
      // item the rest of the chain works on.
      _HandleButtonClickEvent.Out += _PrepareNewFlowMapItem.NewRootFlowMapItem;
      #endregion EventHandlerFunctions - End of Editable Code AddNewRootFlowMapItemFlow

      #region PrepareFunctions - Start of Editable Code AddNewRootFlowMapItemFlow
      // The prepared item enters the edit subflow; nothing moves on until that subflow raises its
      // DefaultOutputPin.
      _PrepareNewFlowMapItem.Out += EditFlowMapItemValuesFlowInstance.DefaultInputPin;
      #endregion PrepareFunctions - End of Editable Code AddNewRootFlowMapItemFlow

      #region SplitFunctions - Start of Editable Code AddNewRootFlowMapItemFlow
      // Every item the edit subflow emits goes to the splitter, which decides which of its two
      // outputs continues.
      EditFlowMapItemValuesFlowInstance.DefaultOutputPin += _SplitTwoFlowMapItems.InputPin;
      
      // OutputPin1 is wired only to the terminator, so nothing sent on it is added.
      _SplitTwoFlowMapItems.OutputPin1 += _TerminateAnything.DefaultInputPin;
      
      // OutputPin2 is the only branch that leads on to the asynchronizer and then the adder.
      _SplitTwoFlowMapItems.OutputPin2 += _AsynchronizeQueueSingleTask.DefaultInputPin;
      #endregion SplitFunctions - End of Editable Code AddNewRootFlowMapItemFlow

      #region TaskFunctions - Start of Editable Code AddNewRootFlowMapItemFlow

      // The adder receives the item through NewRootFlowItem; it is the adder's Out, not the
      // incoming item, that goes on to the cache.
      _AsynchronizeQueueSingleTask.DefaultOutputPin += _AddFlowMapItem.NewRootFlowItem;
      #endregion TaskFunctions - End of Editable Code AddNewRootFlowMapItemFlow
      
      #region Adder Functions - Start of Editable Code AddNewRootFlowMapItemFlow

      _AddFlowMapItem.Out += _AppFlowMapItemCache.ValueInputPin;
      #endregion Adder Functions - End of Editable Code AddNewRootFlowMapItemFlow
      
      #region Cache Functions - Start of Editable Code AddNewRootFlowMapItemFlow

      // The cache output is turned into a plain trigger; this is the point where item data stops
      // travelling.
      _AppFlowMapItemCache.ValueOutputPin += _ConvertAnythingToTrigger1.DefaultInputPin;
      #endregion Cache Functions - End of Editable Code AddNewRootFlowMapItemFlow
      
      #region TerminateFunctions - Start of Editable Code AddNewRootFlowMapItemFlow

      // The trigger enters ClearSelectedSingleItemCache, and that subflow's TriggerOut is the only
      // path to this flow's TriggerOut.
      _ConvertAnythingToTrigger1.DefaultOutputPin += ClearSelectedSingleItemCacheInstance.TriggerIn;
      #endregion TerminateFunctions - End of Editable Code AddNewRootFlowMapItemFlow

      #region Sub Flow Functions - Start of Editable Code AddNewRootFlowMapItemFlow
      // The lambda reads TriggerOut each time it runs, so handlers a parent attaches to this
      // flow's TriggerOut after BuildFlows are still reached.
      ClearSelectedSingleItemCacheInstance.TriggerOut += () => TriggerOut();
      #endregion Sub Flow Functions - End of Editable Code AddNewRootFlowMapItemFlow

      #region Sub Flow Propagation - Start of Editable Code AddNewRootFlowMapItemFlow
      // The subflows wire their own internals here, after this flow has attached to their pins.
      EditFlowMapItemValuesFlowInstance.BuildFlows();
      ClearSelectedSingleItemCacheInstance.BuildFlows();
      #endregion Sub Flow Propagation - End of Editable Code AddNewRootFlowMapItemFlow
    }
    #endregion BuildFlows Function - End of Editable Code AddNewRootFlowMapItemFlow

    #region Configure Flow - Start of Editable Code AddNewRootFlowMapItemFlow

    /// <summary>
    /// Passes value unchanged to both subflows, edit subflow first; this flow keeps nothing from
    /// it.
    /// </summary>
    public void Configure(object value)
    {
      #region Sub Flow Configuration - Start of Editable Code AddNewRootFlowMapItemFlow
      EditFlowMapItemValuesFlowInstance.Configure(value);
      ClearSelectedSingleItemCacheInstance.Configure(value);
      #endregion Sub Flow Configuration - End of Editable Code AddNewRootFlowMapItemFlow
    }
    #endregion Configure Flow - End of Editable Code AddNewRootFlowMapItemFlow

    #region Initialize Flow - Start of Editable Code AddNewRootFlowMapItemFlow

    /// <summary>
    /// Same pattern as Configure: the edit subflow first, then the cache-clearing subflow, each
    /// given the same value.
    /// </summary>
    public void Initialize(object value)
    {
      #region Sub Flow Initialization - Start of Editable Code AddNewRootFlowMapItemFlow
      EditFlowMapItemValuesFlowInstance.Initialize(value);
      ClearSelectedSingleItemCacheInstance.Initialize(value);
      #endregion Sub Flow Initialization - End of Editable Code AddNewRootFlowMapItemFlow
    }
    #endregion Initialize Flow - End of Editable Code AddNewRootFlowMapItemFlow
    #endregion Sub Flow Prodecures - End of Editable Code AddNewRootFlowMapItemFlow
  }
  #endregion End of Editable Code AddNewRootFlowMapItemFlow
}
