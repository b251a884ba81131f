/*
 * Reacts to the static EditClicked event of StepMapStepTreeViewItem. The clicked item is filtered,
 * edited in EditStepMapItemValuesFlow, passed through an asynchronizer to
 * UpdateFlowStepStepMapItem, converted to a flow map item, cached and turned into a signal on
 * TriggerOut. Unlike the add and remove flows, the signal goes straight to TriggerOut with no
 * ClearSelectedSingleItemCache step. BuildInstances must run before BuildFlows, since BuildFlows
 * subscribes to fields that are null until then. Configure and Initialize only forward their
 * argument to the edit subflow.
 */
using System;
using DALVIZO.AppBuilder.Generator;

namespace DALVIZO.AppDesigner
{
    #region Start of Editable Code EditFlowStepStepMapItemFlow

    public class EditFlowStepStepMapItemFlow
    {
    #region Sub Flow Prodecures - Start of Editable Code EditFlowStepStepMapItemFlow

    /// <summary>
    /// Raised by the lambda on the trigger converter's output with no null check, so a subscriber
    /// must exist before an edit completes, or NullReferenceException is thrown.
    /// </summary>
    public event Action TriggerOut;
    public EditStepMapItemValuesFlow EditStepMapItemValuesFlowInstance { get; private set; }
    public DALVIZO.AppDesigner.WPF.TreeViewItems.StepMapStepTreeViewItem StepMapStepTreeViewItemInstance { get; set; }
    public EditFlowStepStepMapItemFlow()
    {
      // Only the edit subflow is built in the constructor; its components come later through
      // BuildInstances.
      EditStepMapItemValuesFlowInstance = new EditStepMapItemValuesFlow();
    }

    #region Instances Area - Start of Editable Code EditFlowStepStepMapItemFlow

    #region Filter Instance - Start of Editable Code EditFlowStepStepMapItemFlow

    /// <summary>
    /// The first component the click reaches, through PassIsFlowStepItemThrough; only what it sends
    /// on Out enters the edit subflow.
    /// </summary>
    private DALVIZO.AppDesigner.WPF.Filters.FilterStepMapItem _FilterStepMapItem = null;

    #endregion Filter Instance - End of Editable Code EditFlowStepStepMapItemFlow

    #region Update Instance - Start of Editable Code EditFlowStepStepMapItemFlow

    /// <summary>
    /// Receives items from the asynchronizer through In, and its Out carries a step map item on to
    /// the flow map converter.
    /// </summary>
    private DALVIZO.AppDesigner.WPF.Updaters.UpdateFlowStepStepMapItem _UpdateFlowStepStepMapItem = null;

    #endregion Update Instance - End of Editable Code EditFlowStepStepMapItemFlow

    #region TypeConverter Instance - Start of Editable Code EditFlowStepStepMapItemFlow

    /// <summary>
    /// Bridges step map data to the flow map cache by taking the updater's output on its
    /// StepMapItem input.
    /// </summary>
    private DALVIZO.AppDesigner.WPF.TypeConverters.ConvertToFlowMapItem _ConvertToFlowMapItem = null;

    #endregion TypeConverter Instance - End of Editable Code EditFlowStepStepMapItemFlow

    #region Cache Instance - Start of Editable Code EditFlowStepStepMapItemFlow

    /// <summary>
    /// A private cache whose output becomes the completion trigger in this flow.
    /// </summary>
    private DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItemCache _AppFlowMapItemCache = null;

    #endregion Cache Instance - End of Editable Code EditFlowStepStepMapItemFlow

    #region TaskInstance - Start of Editable Code EditFlowStepStepMapItemFlow

    /// <summary>
    /// Both type arguments are AppStepMapItem; the instance sits between the edit subflow's
    /// DefaultOutputPin and the updater's In.
    /// </summary>
    public DALVIZO.AppDesigner.Core.Patterns.TaskAsynchronizer<DALVIZO.AppDesigner.Contracts.DataTypes.AppStepMapItem, DALVIZO.AppDesigner.Contracts.DataTypes.AppStepMapItem> _AsynchronizeQueueSingleTask = null;

    #endregion TaskInstance - End of Editable Code EditFlowStepStepMapItemFlow

    #region Trigger Instance - Start of Editable Code EditFlowStepStepMapItemFlow

    /// <summary>
    /// Typed on AppFlowMapItem because it is fed by the flow map item cache, not by the step map
    /// items earlier in the chain.
    /// </summary>
    public DALVIZO.AppDesigner.Core.Patterns.ConvertToTrigger<DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItem> _ConvertAnythingToTrigger1 = null;

    #endregion Trigger Instance - End of Editable Code EditFlowStepStepMapItemFlow
    #endregion Instances Area - End of Editable Code EditFlowStepStepMapItemFlow

    #region BuildInstances Function - Start of Editable Code EditFlowStepStepMapItemFlow

    /// <summary>
    /// Every component here is a new object; appBuilder is used only to build the edit subflow, and
    /// no shared single instance is taken from it.
    /// </summary>
    public void BuildInstances(AppBuilder appBuilder)
    {
      
      #region Filter Assignments Area - Start of Editable Code EditFlowStepStepMapItemFlow

      _FilterStepMapItem = new DALVIZO.AppDesigner.WPF.Filters.FilterStepMapItem();
      #endregion Filter Assignments Area - End of Editable Code EditFlowStepStepMapItemFlow
      
      #region Update Assignments Area - Start of Editable Code EditFlowStepStepMapItemFlow

      _UpdateFlowStepStepMapItem = new DALVIZO.AppDesigner.WPF.Updaters.UpdateFlowStepStepMapItem();
      #endregion Update Assignments Area - End of Editable Code EditFlowStepStepMapItemFlow
      
      #region TypeConverter Assignments Area - Start of Editable Code EditFlowStepStepMapItemFlow

      _ConvertToFlowMapItem = new DALVIZO.AppDesigner.WPF.TypeConverters.ConvertToFlowMapItem();
      #endregion TypeConverter Assignments Area - End of Editable Code EditFlowStepStepMapItemFlow
      
      #region Cache Assignments Area - Start of Editable Code EditFlowStepStepMapItemFlow

      _AppFlowMapItemCache = new DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItemCache();
      #endregion Cache Assignments Area - End of Editable Code EditFlowStepStepMapItemFlow
      
      #region Asynchronizer Assignment - Start of Editable Code EditFlowStepStepMapItemFlow

      // Each flow creates its own asynchronizer with TaskLockOptions.UnlockedTask. No lock object is
      // shared with the other edit and remove flows.
      _AsynchronizeQueueSingleTask = new DALVIZO.AppDesigner.Core.Patterns.TaskAsynchronizer<DALVIZO.AppDesigner.Contracts.DataTypes.AppStepMapItem, DALVIZO.AppDesigner.Contracts.DataTypes.AppStepMapItem>(DALVIZO.AppDesigner.Core.Patterns.TaskLockOptions.UnlockedTask);
      #endregion Asynchronizer Assignment - End of Editable Code EditFlowStepStepMapItemFlow
      
      #region Trigger Instances - Start of Editable Code EditFlowStepStepMapItemFlow
      _ConvertAnythingToTrigger1 = new DALVIZO.AppDesigner.Core.Patterns.ConvertToTrigger<DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItem>();
      #endregion Trigger Instances - End of Editable Code EditFlowStepStepMapItemFlow
      
      #region Sub Flow Builders - Start of Editable Code EditFlowStepStepMapItemFlow
      EditStepMapItemValuesFlowInstance.BuildInstances(appBuilder);
      #endregion Sub Flow Builders - End of Editable Code EditFlowStepStepMapItemFlow
    }

    #endregion BuildInstances Function - End of Editable Code EditFlowStepStepMapItemFlow

    #region BuildFlows Function - Start of Editable Code EditFlowStepStepMapItemFlow

    /// <summary>
    /// Within this method each pin gets exactly one handler, so the order of these subscriptions
    /// does not change the order in which handlers run. Calling BuildFlows twice would attach each
    /// handler a second time, including on the static click event.
    /// </summary>
    public void BuildFlows()
    {
      
      #region FilterFunctions - Start of Editable Code EditFlowStepStepMapItemFlow

      // Only items the filter lets through reach the edit subflow.
      _FilterStepMapItem.Out += EditStepMapItemValuesFlowInstance.DefaultInputPin;
      #endregion FilterFunctions - End of Editable Code EditFlowStepStepMapItemFlow
      
      #region TaskFunctions - Start of Editable Code EditFlowStepStepMapItemFlow
      // The edited item leaves the subflow on DefaultOutputPin and goes to the asynchronizer, not
      // straight to the updater.
      EditStepMapItemValuesFlowInstance.DefaultOutputPin += _AsynchronizeQueueSingleTask.DefaultInputPin;
      
      // The updater sees an item only after it has passed the asynchronizer.
      _AsynchronizeQueueSingleTask.DefaultOutputPin += _UpdateFlowStepStepMapItem.In;
      #endregion TaskFunctions - End of Editable Code EditFlowStepStepMapItemFlow
      
      #region UpdateFunctions - Start of Editable Code EditFlowStepStepMapItemFlow

      // The updater's Out enters ConvertToFlowMapItem.StepMapItem and is turned into a flow map
      // item, so it can use the flow map item cache.
      _UpdateFlowStepStepMapItem.Out += _ConvertToFlowMapItem.StepMapItem;
      #endregion UpdateFunctions - End of Editable Code EditFlowStepStepMapItemFlow

      #region TriggerFunctions - Start of Editable Code EditFlowStepStepMapItemFlow

      // Last link: the converted signal raises this flow's TriggerOut directly.
      _ConvertAnythingToTrigger1.DefaultOutputPin += () => TriggerOut();
      #endregion TriggerFunctions - End of Editable Code EditFlowStepStepMapItemFlow
      
      #region TypeConverterFunctions - Start of Editable Code EditFlowStepStepMapItemFlow

      // The converted flow map item is stored in the private cache.
      _ConvertToFlowMapItem.Out += _AppFlowMapItemCache.ValueInputPin;
      #endregion TypeConverterFunctions - End of Editable Code EditFlowStepStepMapItemFlow
      
      #region CacheFunctions - Start of Editable Code EditFlowStepStepMapItemFlow

      // The cache output is what starts the completion trigger.
      _AppFlowMapItemCache.ValueOutputPin += _ConvertAnythingToTrigger1.DefaultInputPin;
      #endregion CacheFunctions - End of Editable Code EditFlowStepStepMapItemFlow

      #region TriggerSubscribers - Start of Editable Code EditFlowStepStepMapItemFlow

      // EditClicked is reached through the type name, so it is a static event: a click on any
      // StepMapStepTreeViewItem reaches this filter. RemoveFlowStepStepMapItemFlow attaches to
      // RemoveClicked on the same type, which is a separate event.
      DALVIZO.AppDesigner.WPF.TreeViewItems.StepMapStepTreeViewItem.EditClicked += _FilterStepMapItem.PassIsFlowStepItemThrough;
      #endregion TriggerSubscribers - End of Editable Code EditFlowStepStepMapItemFlow

      #region Sub Flow Propagation - Start of Editable Code EditFlowStepStepMapItemFlow
      // The edit subflow connects its own pins here, after its input and output pins have been
      // attached above.
      EditStepMapItemValuesFlowInstance.BuildFlows();
      #endregion Sub Flow Propagation - End of Editable Code EditFlowStepStepMapItemFlow
    }
    #endregion BuildFlows Function - End of Editable Code EditFlowStepStepMapItemFlow

    #region Configure Flow - Start of Editable Code EditFlowStepStepMapItemFlow

    /// <summary>
    /// Passes value unchanged to the edit subflow; this flow keeps nothing from it.
    /// </summary>
    public void Configure(object value)
    {
      #region Sub Flow Configuration - Start of Editable Code EditFlowStepStepMapItemFlow
      EditStepMapItemValuesFlowInstance.Configure(value);
      #endregion Sub Flow Configuration - End of Editable Code EditFlowStepStepMapItemFlow
    }
    #endregion Configure Flow - End of Editable Code EditFlowStepStepMapItemFlow

    #region Initialize Flow - Start of Editable Code EditFlowStepStepMapItemFlow

    /// <summary>
    /// Same forwarding as Configure, to the single edit subflow.
    /// </summary>
    public void Initialize(object value)
    {
      #region Sub Flow Initialization - Start of Editable Code EditFlowStepStepMapItemFlow
      EditStepMapItemValuesFlowInstance.Initialize(value);
      #endregion Sub Flow Initialization - End of Editable Code EditFlowStepStepMapItemFlow
    }
    #endregion Initialize Flow - End of Editable Code EditFlowStepStepMapItemFlow
    #endregion Sub Flow Prodecures - End of Editable Code EditFlowStepStepMapItemFlow
  }
  #endregion End of Editable Code EditFlowStepStepMapItemFlow
}
