/*
 * Handles RemoveClicked on StepMapStepTreeViewItem. The item passes FilterStepMapItem and
 * ConfirmItemRemove and goes through an asynchronizer to RemoveItem. RemoveItem's output is then
 * converted to a step map item, a flow map item and finally its parent flow map item. That parent
 * is cached, the cache output becomes a trigger, and ClearSelectedSingleItemCache forwards the
 * signal to TriggerOut. Unlike RemoveFlowStepFlowMapItemFlow, the parent lookup runs after removal
 * on one straight path, and its cached result is the source of the signal. BuildInstances must run
 * before BuildFlows.
 */
using System;
using DALVIZO.AppBuilder.Generator;

namespace DALVIZO.AppDesigner
{
    #region Start of Editable Code RemoveFlowStepStepMapItemFlow

    public class RemoveFlowStepStepMapItemFlow
    {
    #region Sub Flow Prodecures - Start of Editable Code RemoveFlowStepStepMapItemFlow

    /// <summary>
    /// Raised by the forwarding lambda from ClearSelectedSingleItemCache with no null check, so a
    /// parent must subscribe before a removal completes.
    /// </summary>
    public event Action TriggerOut;
    /// <summary>
    /// The only subflow, created eagerly; its components come from its own BuildInstances.
    /// </summary>
    public ClearSelectedSingleItemCache ClearSelectedSingleItemCacheInstance { get; private set; }
    public DALVIZO.AppDesigner.WPF.TreeViewItems.StepMapStepTreeViewItem StepMapStepTreeViewItemInstance { get; set; }
    public RemoveFlowStepStepMapItemFlow()
    {
      ClearSelectedSingleItemCacheInstance = new ClearSelectedSingleItemCache();
    }

    #region Instances Area - Start of Editable Code RemoveFlowStepStepMapItemFlow

    #region Filter Instance - Start of Editable Code RemoveFlowStepStepMapItemFlow

    /// <summary>
    /// Entry component: receives the static click through PassIsFlowStepItemThrough, and only its
    /// Out goes on to confirmation.
    /// </summary>
    private DALVIZO.AppDesigner.WPF.Filters.FilterStepMapItem _FilterStepMapItem = null;

    #endregion Filter Instance - End of Editable Code RemoveFlowStepStepMapItemFlow

    #region Confirmer Instance - Start of Editable Code RemoveFlowStepStepMapItemFlow

    /// <summary>
    /// Placed before the asynchronizer, so removal happens only after its Out fires.
    /// </summary>
    private DALVIZO.AppDesigner.WPF.Confirmers.ConfirmItemRemove _ConfirmItemRemove = null;
    #endregion Confirmer Instance - End of Editable Code RemoveFlowStepStepMapItemFlow

    #region Cache Instance - Start of Editable Code RemoveFlowStepStepMapItemFlow

    /// <summary>
    /// Receives the parent flow map item; its output starts the completion trigger.
    /// </summary>
    private DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItemCache _AppFlowMapItemCache = null;
    #endregion Cache Instance - End of Editable Code RemoveFlowStepStepMapItemFlow

    #region TypeConverter Instance - Start of Editable Code RemoveFlowStepStepMapItemFlow

    /// <summary>
    /// First of three converters in sequence after removal: RemoveItem's Out enters its Item input.
    /// </summary>
    private DALVIZO.AppDesigner.WPF.TypeConverters.ConvertToStepMapItem _ConvertToStepMapItem = null;
    #endregion TypeConverter Instance - End of Editable Code RemoveFlowStepStepMapItemFlow

    #region TypeConverter Instance - Start of Editable Code RemoveFlowStepStepMapItemFlow

    /// <summary>
    /// Second converter: takes the step map item on StepMapItem and produces a flow map item.
    /// </summary>
    private DALVIZO.AppDesigner.WPF.TypeConverters.ConvertToFlowMapItem _ConvertToFlowMapItem = null;
    #endregion TypeConverter Instance - End of Editable Code RemoveFlowStepStepMapItemFlow

    #region TypeConverter Instance - Start of Editable Code RemoveFlowStepStepMapItemFlow

    /// <summary>
    /// Third converter: takes the flow map item on FlowMapItemInputPin and emits the parent item to
    /// the cache.
    /// </summary>
    private DALVIZO.AppDesigner.WPF.ConvertTypes.ConvertToParentFlowMapItem _ConvertToParentFlowMapItem = null;
    #endregion TypeConverter Instance - End of Editable Code RemoveFlowStepStepMapItemFlow

    #region Remove Instance - Start of Editable Code RemoveFlowStepStepMapItemFlow

    /// <summary>
    /// Performs the removal; its Out is the only input to the converter sequence.
    /// </summary>
    private DALVIZO.AppDesigner.WPF.Removers.RemoveItem _RemoveItem = null;
    #endregion Remove Instance - End of Editable Code RemoveFlowStepStepMapItemFlow

    #region TaskInstance - Start of Editable Code RemoveFlowStepStepMapItemFlow

    /// <summary>
    /// Typed on IItem, matching the confirmer output it receives and the RemoveItem input it feeds.
    /// </summary>
    public DALVIZO.AppDesigner.Core.Patterns.TaskAsynchronizer<DALVIZO.AppDesigner.Contracts.Interfaces.IItem> _AsynchronizeQueueSingleTask = null;
    #endregion TaskInstance - End of Editable Code RemoveFlowStepStepMapItemFlow

    #region Trigger Instance - Start of Editable Code RemoveFlowStepStepMapItemFlow

    /// <summary>
    /// Typed on AppFlowMapItem because it is fed by the flow map item cache.
    /// </summary>
    public DALVIZO.AppDesigner.Core.Patterns.ConvertToTrigger<DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItem> _ConvertAnythingToTrigger1 = null;

    #endregion Trigger Instance - End of Editable Code RemoveFlowStepStepMapItemFlow
    #endregion Instances Area - End of Editable Code RemoveFlowStepStepMapItemFlow

    #region BuildInstances Function - Start of Editable Code RemoveFlowStepStepMapItemFlow

    /// <summary>
    /// Every component is a new object; appBuilder is passed only to the subflow.
    /// </summary>
    public void BuildInstances(AppBuilder appBuilder)
    {
      
      #region Filter Assignments Area - Start of Editable Code RemoveFlowStepStepMapItemFlow

      // Filter instance used by this flow.
      _FilterStepMapItem = new DALVIZO.AppDesigner.WPF.Filters.FilterStepMapItem();
      #endregion Filter Assignments Area - End of Editable Code RemoveFlowStepStepMapItemFlow
      

      #region Confirmer Instance Assignments Area - Start of Editable Code RemoveFlowStepStepMapItemFlow

      _ConfirmItemRemove = new DALVIZO.AppDesigner.WPF.Confirmers.ConfirmItemRemove();
      #endregion Confirmer Instance Assignments Area - End of Editable Code RemoveFlowStepStepMapItemFlow
      
      #region Cache Instance Assignments Area - Start of Editable Code RemoveFlowStepStepMapItemFlow

      _AppFlowMapItemCache = new DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItemCache();
      #endregion Cache Instance Assignments Area - End of Editable Code RemoveFlowStepStepMapItemFlow
      
      #region TypeConverter Instance Assignments Area - Start of Editable Code RemoveFlowStepStepMapItemFlow

      _ConvertToStepMapItem = new DALVIZO.AppDesigner.WPF.TypeConverters.ConvertToStepMapItem();
      #endregion TypeConverter Instance Assignments Area - End of Editable Code RemoveFlowStepStepMapItemFlow
      
      #region TypeConverter Instance Assignments Area - Start of Editable Code RemoveFlowStepStepMapItemFlow

      _ConvertToFlowMapItem = new DALVIZO.AppDesigner.WPF.TypeConverters.ConvertToFlowMapItem();
      #endregion TypeConverter Instance Assignments Area - End of Editable Code RemoveFlowStepStepMapItemFlow
      
      #region TypeConverter Instance Assignments Area - Start of Editable Code RemoveFlowStepStepMapItemFlow

      _ConvertToParentFlowMapItem = new DALVIZO.AppDesigner.WPF.ConvertTypes.ConvertToParentFlowMapItem();
      #endregion TypeConverter Instance Assignments Area - End of Editable Code RemoveFlowStepStepMapItemFlow
      
      #region Remove Instance Assignments Area - Start of Editable Code RemoveFlowStepStepMapItemFlow

      _RemoveItem = new DALVIZO.AppDesigner.WPF.Removers.RemoveItem();
      #endregion Remove Instance Assignments Area - End of Editable Code RemoveFlowStepStepMapItemFlow
      
      #region Asynchronizer Assignment - Start of Editable Code RemoveFlowStepStepMapItemFlow

      _AsynchronizeQueueSingleTask = new DALVIZO.AppDesigner.Core.Patterns.TaskAsynchronizer<DALVIZO.AppDesigner.Contracts.Interfaces.IItem>(DALVIZO.AppDesigner.Core.Patterns.TaskLockOptions.UnlockedTask);
      #endregion Asynchronizer Assignment - End of Editable Code RemoveFlowStepStepMapItemFlow
      
      #region Trigger Instances - Start of Editable Code RemoveFlowStepStepMapItemFlow
      _ConvertAnythingToTrigger1 = new DALVIZO.AppDesigner.Core.Patterns.ConvertToTrigger<DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItem>();
      #endregion Trigger Instances - End of Editable Code RemoveFlowStepStepMapItemFlow
      
      #region Sub Flow Builders - Start of Editable Code RemoveFlowStepStepMapItemFlow
      ClearSelectedSingleItemCacheInstance.BuildInstances(appBuilder);
      #endregion Sub Flow Builders - End of Editable Code RemoveFlowStepStepMapItemFlow
    }

    #endregion BuildInstances Function - End of Editable Code RemoveFlowStepStepMapItemFlow

    #region BuildFlows Function - Start of Editable Code RemoveFlowStepStepMapItemFlow

    /// <summary>
    /// Within this method each pin gets exactly one handler, so the order of these subscriptions
    /// does not change the order in which handlers run. A second call would attach everything
    /// twice, including the static click handler.
    /// </summary>
    public void BuildFlows()
    {
      
      #region FilterFunctions - Start of Editable Code RemoveFlowStepStepMapItemFlow

      // Every item the filter lets through must be confirmed first.
      _FilterStepMapItem.Out += _ConfirmItemRemove.In;
      #endregion FilterFunctions - End of Editable Code RemoveFlowStepStepMapItemFlow

      #region Confirmer Functions - Start of Editable Code RemoveFlowStepStepMapItemFlow

      // Only confirmed items reach the asynchronizer.
      _ConfirmItemRemove.Out += _AsynchronizeQueueSingleTask.DefaultInputPin;
      #endregion Confirmer Functions - End of Editable Code RemoveFlowStepStepMapItemFlow

      #region TaskFunctions - Start of Editable Code RemoveFlowStepStepMapItemFlow

      // The asynchronizer's single output goes to RemoveItem; there is no parallel branch as in
      // RemoveFlowStepFlowMapItemFlow.
      _AsynchronizeQueueSingleTask.DefaultOutputPin += _RemoveItem.In;
      #endregion TaskFunctions - End of Editable Code RemoveFlowStepStepMapItemFlow

      #region TriggerFunctions - Start of Editable Code RemoveFlowStepStepMapItemFlow

      // The trigger enters ClearSelectedSingleItemCache, the only route to this flow's TriggerOut.
      _ConvertAnythingToTrigger1.DefaultOutputPin += ClearSelectedSingleItemCacheInstance.TriggerIn;
      #endregion TriggerFunctions - End of Editable Code RemoveFlowStepStepMapItemFlow
      
      #region CacheFunctions - Start of Editable Code RemoveFlowStepStepMapItemFlow

      // The cached parent item is what starts the completion signal, so if any converter step
      // emits nothing, TriggerOut is never raised.
      _AppFlowMapItemCache.ValueOutputPin += _ConvertAnythingToTrigger1.DefaultInputPin;
      #endregion CacheFunctions - End of Editable Code RemoveFlowStepStepMapItemFlow

      #region Sub Flow Functions - Start of Editable Code RemoveFlowStepStepMapItemFlow
      // The lambda reads TriggerOut when it runs, so handlers a parent adds later are still
      // reached.
      ClearSelectedSingleItemCacheInstance.TriggerOut += () => TriggerOut();
      #endregion Sub Flow Functions - End of Editable Code RemoveFlowStepStepMapItemFlow
      
      #region TypeConverterFunctions - Start of Editable Code RemoveFlowStepStepMapItemFlow

      // The step map item from the first converter goes to the flow map converter.
      _ConvertToStepMapItem.Out += _ConvertToFlowMapItem.StepMapItem;
      #endregion TypeConverterFunctions - End of Editable Code RemoveFlowStepStepMapItemFlow
      
      #region TypeConverterFunctions - Start of Editable Code RemoveFlowStepStepMapItemFlow

      // The flow map item goes to the parent converter.
      _ConvertToFlowMapItem.Out += _ConvertToParentFlowMapItem.FlowMapItemInputPin;
      #endregion TypeConverterFunctions - End of Editable Code RemoveFlowStepStepMapItemFlow
      
      #region Cache Functions - Start of Editable Code RemoveFlowStepStepMapItemFlow

      // The parent flow map item is stored in the private cache.
      _ConvertToParentFlowMapItem.DefaultOutputPin += _AppFlowMapItemCache.ValueInputPin;
      #endregion Cache Functions - End of Editable Code RemoveFlowStepStepMapItemFlow
      
      #region Remove Functions - Start of Editable Code RemoveFlowStepStepMapItemFlow

      // Starts the conversion sequence from whatever RemoveItem sends on Out after removal.
      _RemoveItem.Out += _ConvertToStepMapItem.Item;
      #endregion Remove Functions - End of Editable Code RemoveFlowStepStepMapItemFlow

      #region TriggerSubscribers - Start of Editable Code RemoveFlowStepStepMapItemFlow

      // Static event: a remove click on any StepMapStepTreeViewItem reaches this filter.
      // EditFlowStepStepMapItemFlow listens to EditClicked on the same type, which is a separate
      // event.
      DALVIZO.AppDesigner.WPF.TreeViewItems.StepMapStepTreeViewItem.RemoveClicked += _FilterStepMapItem.PassIsFlowStepItemThrough;
      #endregion TriggerSubscribers - End of Editable Code RemoveFlowStepStepMapItemFlow

      #region Sub Flow Propagation - Start of Editable Code RemoveFlowStepStepMapItemFlow
      // The subflow connects its own pins here, after its TriggerIn and TriggerOut have been
      // attached above.
      ClearSelectedSingleItemCacheInstance.BuildFlows();
      #endregion Sub Flow Propagation - End of Editable Code RemoveFlowStepStepMapItemFlow
    }
    #endregion BuildFlows Function - End of Editable Code RemoveFlowStepStepMapItemFlow

    #region Configure Flow - Start of Editable Code RemoveFlowStepStepMapItemFlow

    /// <summary>
    /// Passes value unchanged to the subflow; this flow keeps nothing from it.
    /// </summary>
    public void Configure(object value)
    {
      #region Sub Flow Configuration - Start of Editable Code RemoveFlowStepStepMapItemFlow
      ClearSelectedSingleItemCacheInstance.Configure(value);
      #endregion Sub Flow Configuration - End of Editable Code RemoveFlowStepStepMapItemFlow
    }
    #endregion Configure Flow - End of Editable Code RemoveFlowStepStepMapItemFlow

    #region Initialize Flow - Start of Editable Code RemoveFlowStepStepMapItemFlow

    /// <summary>
    /// Same forwarding as Configure, to the single subflow.
    /// </summary>
    public void Initialize(object value)
    {
      #region Sub Flow Initialization - Start of Editable Code RemoveFlowStepStepMapItemFlow
      ClearSelectedSingleItemCacheInstance.Initialize(value);
      #endregion Sub Flow Initialization - End of Editable Code RemoveFlowStepStepMapItemFlow
    }
    #endregion Initialize Flow - End of Editable Code RemoveFlowStepStepMapItemFlow
    #endregion Sub Flow Prodecures - End of Editable Code RemoveFlowStepStepMapItemFlow
  }
  #endregion End of Editable Code RemoveFlowStepStepMapItemFlow
}
