/*
 * Builds the designer's object graph and wires its components together through events, so that
 * user actions travel through chains of flow components. AppBuilder owns one AppSingleInstances
 * holder and twelve top-level flows, and it drives every one of them through the same four phases:
 * create instances, connect events, configure, initialize. ChangeItemFlow joins its sub-flows into
 * one shared refresh chain, and ChangeCodeStepItemFlow merges five code-step sub-flows into a
 * single output. AddNewCodeStepItemFlow chains the steps from an add-new button click to a changed
 * item cache. The phases must run in that order, because each one relies on objects that the phase
 * before it created or connected.
 */
using System;
using DALVIZO.AppDesigner.WPF.Senders;
using DALVIZO.AppDesigner.WPF.Caches;
using DALVIZO.AppDesigner.WPF.FlowChartItems;
using DALVIZO.AppDesigner.WPF.TreeViewItems;
using DALVIZO.AppDesigner.WPF.EventHandler;
using DALVIZO.AppDesigner.Core.Patterns;
using DALVIZO.AppDesigner.Contracts.Interfaces;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.WPF.Preparers;
using DALVIZO.AppDesigner.WPF.Splitters;
using DALVIZO.AppDesigner.WPF.Adders;
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.WPF.Setters;

namespace DALVIZO.AppDesigner
{
  /// <summary>
  /// Root of the composition. It holds every top-level flow and forwards each build phase to them
  /// in a fixed order; no flow is built or wired anywhere else in the code shown here.
  /// </summary>
  public class AppBuilder
  {
    /// <summary>
    /// Holds components that several flows share, such as the UI control sender and the item cache.
    /// Flows read them through appBuilder.SingleInstances while they build their own instances.
    /// </summary>
    public AppSingleInstances SingleInstances { get; set; }

    public ChangeItemFlow ChangeItemFlowInstance { get; set; }

    public DragDropItemFlow DragDropItemFlowInstance { get; set; }

    public EditAppSettingsFlow EditAppSettingsFlowInstance { get; set; }

    public EditTextFlow EditTextFlowInstance { get; set; }

    public GenerateSourcecodeFlow GenerateSourcecodeFlowInstance { get; set; }

    public InitializeSwitchTablesFlow InitializeSwitchTablesFlowInstance { get; set; }

    public ManageMainWindowLayoutFlow ManageMainWindowLayoutFlowInstance { get; set; }

    public ManageOptionsFlow ManageOptionsFlowInstance { get; set; }

    public NavigationFlow NavigationFlowInstance { get; set; }

    public OpenFileFlow OpenFileFlowInstance { get; set; }

    public SaveFileFlow SaveFileFlowInstance { get; set; }

    public SelectFlowChartItemFlow SelectFlowChartItemFlowInstance { get; set; }


    /// <summary>
    /// Creates only the top-level objects. Their inner components stay null until BuildInstances
    /// runs, so a newly constructed AppBuilder cannot handle events yet.
    /// </summary>
    public AppBuilder()
    {
      SingleInstances = new AppSingleInstances();
      ChangeItemFlowInstance = new ChangeItemFlow();
      DragDropItemFlowInstance = new DragDropItemFlow();
      EditAppSettingsFlowInstance = new EditAppSettingsFlow();
      EditTextFlowInstance = new EditTextFlow();
      GenerateSourcecodeFlowInstance = new GenerateSourcecodeFlow();
      InitializeSwitchTablesFlowInstance = new InitializeSwitchTablesFlow();
      ManageMainWindowLayoutFlowInstance = new ManageMainWindowLayoutFlow();
      ManageOptionsFlowInstance = new ManageOptionsFlow();
      NavigationFlowInstance = new NavigationFlow();
      OpenFileFlowInstance = new OpenFileFlow();
      SaveFileFlowInstance = new SaveFileFlow();
      SelectFlowChartItemFlowInstance = new SelectFlowChartItemFlow();
    }



    /// <summary>
    /// Runs the four phases once, in a fixed order. configureArg goes to every Configure call and
    /// initializeArg to every Initialize call, unchanged and uninspected here.
    /// </summary>
    public void BuildApp(
      object configureArg,
      object initializeArg)
    {
      // BuildInstances has to come before BuildFlows: wiring subscribes handlers on fields that
      // BuildInstances assigns, and subscribing on a null field throws NullReferenceException.
      BuildInstances();
      BuildFlows();
      // Configure and Initialize run after all wiring is done, so any event raised while
      // initializing already reaches connected handlers.
      Configure(configureArg);
      Initialize(initializeArg);
    }


    public void BuildInstances()
    {
      // SingleInstances must be built before any flow, because
      // AddNewCodeStepItemFlow.BuildInstances copies SendUIControlsInstance and ItemCacheInstance
      // from it. If those copies were null, its BuildFlows would fail on the first subscription.
      SingleInstances.BuildInstances(this);
      ChangeItemFlowInstance.BuildInstances(this);
      DragDropItemFlowInstance.BuildInstances(this);
      EditAppSettingsFlowInstance.BuildInstances(this);
      EditTextFlowInstance.BuildInstances(this);
      GenerateSourcecodeFlowInstance.BuildInstances(this);
      InitializeSwitchTablesFlowInstance.BuildInstances(this);
      ManageMainWindowLayoutFlowInstance.BuildInstances(this);
      ManageOptionsFlowInstance.BuildInstances(this);
      NavigationFlowInstance.BuildInstances(this);
      OpenFileFlowInstance.BuildInstances(this);
      SaveFileFlowInstance.BuildInstances(this);
      SelectFlowChartItemFlowInstance.BuildInstances(this);
    }

    /// <summary>
    /// AppSingleInstances takes no part in this phase, since it only holds objects. Each call adds
    /// event handlers with +=, so running BuildFlows a second time subscribes everything twice and
    /// every trigger then fires its chain twice.
    /// </summary>
    public void BuildFlows()
    {
      ChangeItemFlowInstance.BuildFlows();
      DragDropItemFlowInstance.BuildFlows();
      EditAppSettingsFlowInstance.BuildFlows();
      EditTextFlowInstance.BuildFlows();
      GenerateSourcecodeFlowInstance.BuildFlows();
      InitializeSwitchTablesFlowInstance.BuildFlows();
      ManageMainWindowLayoutFlowInstance.BuildFlows();
      ManageOptionsFlowInstance.BuildFlows();
      NavigationFlowInstance.BuildFlows();
      OpenFileFlowInstance.BuildFlows();
      SaveFileFlowInstance.BuildFlows();
      SelectFlowChartItemFlowInstance.BuildFlows();
    }

    /// <summary>
    /// Every component receives the same object; what it reads from that object is up to the
    /// component.
    /// </summary>
    public void Configure(
      object value)
    {
      SingleInstances.Configure(value);
      ChangeItemFlowInstance.Configure(value);
      DragDropItemFlowInstance.Configure(value);
      EditAppSettingsFlowInstance.Configure(value);
      EditTextFlowInstance.Configure(value);
      GenerateSourcecodeFlowInstance.Configure(value);
      InitializeSwitchTablesFlowInstance.Configure(value);
      ManageMainWindowLayoutFlowInstance.Configure(value);
      ManageOptionsFlowInstance.Configure(value);
      NavigationFlowInstance.Configure(value);
      OpenFileFlowInstance.Configure(value);
      SaveFileFlowInstance.Configure(value);
      SelectFlowChartItemFlowInstance.Configure(value);
    }

    /// <summary>
    /// The last phase. SingleInstances is initialized first, which starts its mouse and keyboard
    /// handlers before the flows are initialized.
    /// </summary>
    public void Initialize(
      object value)
    {
      SingleInstances.Initialize(value);
      ChangeItemFlowInstance.Initialize(value);
      DragDropItemFlowInstance.Initialize(value);
      EditAppSettingsFlowInstance.Initialize(value);
      EditTextFlowInstance.Initialize(value);
      GenerateSourcecodeFlowInstance.Initialize(value);
      InitializeSwitchTablesFlowInstance.Initialize(value);
      ManageMainWindowLayoutFlowInstance.Initialize(value);
      ManageOptionsFlowInstance.Initialize(value);
      NavigationFlowInstance.Initialize(value);
      OpenFileFlowInstance.Initialize(value);
      SaveFileFlowInstance.Initialize(value);
      SelectFlowChartItemFlowInstance.Initialize(value);
    }
  }

  /// <summary>
  /// Holder for single shared components. Only the event handlers, the UI control sender and the
  /// item cache are created in BuildInstances; flows take references to them instead of making
  /// their own.
  /// </summary>
  public class AppSingleInstances
  {
    public SendUIControls SendUIControlsInstance { get; set; }

    public ItemCache ItemCacheInstance { get; set; }

    public FlowChartStepItem FlowChartStepItemInstance { get; set; }

    public FlowChartFlowRemarkItem FlowChartFlowRemarkItemInstance { get; set; }

    public FlowChartWireItem FlowChartWireItemInstance { get; set; }

    public FlowChartStepPinItem FlowChartStepPinItemInstance { get; set; }

    public FlowChartFlowPinItem FlowChartFlowPinItemInstance { get; set; }

    public FlowMapPinTreeViewItem FlowMapPinTreeViewItemInstance { get; set; }

    public HandleStepMapDragDrop HandleStepMapDragDropInstance { get; set; }

    public HandleFlowMapDragDrop HandleFlowMapDragDropInstance { get; set; }

    public HandleFlowPathButtonClickEvent HandleFlowPathButtonClickEventInstance { get; set; }

    public HandleMainWindowMouseEvents HandleMainWindowMouseEventsInstance { get; set; }

    public HandleMainWindowKeyboardEvents HandleMainWindowKeyboardEventsInstance { get; set; }


    /// <summary>
    /// Creates seven shared objects and ignores appBuilder. It is the first step of
    /// AppBuilder.BuildInstances, so that the flows built after it find these references filled in.
    /// </summary>
    public void BuildInstances(
      AppBuilder appBuilder)
    {
      SendUIControlsInstance = new SendUIControls();
      ItemCacheInstance = new ItemCache();
      HandleStepMapDragDropInstance = new HandleStepMapDragDrop();
      HandleFlowMapDragDropInstance = new HandleFlowMapDragDrop();
      HandleFlowPathButtonClickEventInstance = new HandleFlowPathButtonClickEvent();
      HandleMainWindowMouseEventsInstance = new HandleMainWindowMouseEvents();
      HandleMainWindowKeyboardEventsInstance = new HandleMainWindowKeyboardEvents();
    }

    /// <summary>
    /// Only the UI sender, the item cache and the two drag-drop handlers receive the configuration
    /// value; the other members are not configured here.
    /// </summary>
    public void Configure(
      object value)
    {
      SendUIControlsInstance.Configure(value);
      ItemCacheInstance.Configure(value);
      HandleStepMapDragDropInstance.Configure(value);
      HandleFlowMapDragDropInstance.Configure(value);
    }

    /// <summary>
    /// Only the mouse and keyboard handlers of the main window are initialized here.
    /// </summary>
    public void Initialize(
      object value)
    {
      HandleMainWindowMouseEventsInstance.Initialize(value);
      HandleMainWindowKeyboardEventsInstance.Initialize(value);
    }
  }

  /// <summary>
  /// Groups every flow that changes a designer item and connects them into one refresh pipeline.
  /// The full chain is: cache update, flow map, step map, navigation bar, toolbar buttons, flow
  /// chart, flow chart reselect, map reselect, async queue, app definition, file content, rendered
  /// file content, terminator.
  /// </summary>
  public class ChangeItemFlow
  {
    public ChangeCodeStepItemFlow ChangeCodeStepItemFlowInstance { get; private set; }

    public RenderFlowMapItemsFlow RenderFlowMapItemsFlowInstance { get; private set; }

    public RenderStepMapItemsFlow RenderStepMapItemsFlowInstance { get; private set; }

    public RenderNavigationBarFlow RenderNavigationBarFlowInstance { get; private set; }

    public RenderToolBarButtons RenderToolBarButtonsInstance { get; private set; }

    public RenderFlowChartFlow RenderFlowChartFlowInstance { get; private set; }

    public ReSelectMapItemFlow ReSelectMapItemFlowInstance { get; private set; }

    public ConvertToAppDefinitionFlow ConvertToAppDefinitionFlowInstance { get; private set; }

    public ConvertToFileContentFlow ConvertToFileContentFlowInstance { get; private set; }

    public RenderFileContentFlow RenderFileContentFlowInstance { get; private set; }

    public ChangeFlowStepItemFlow ChangeFlowStepItemFlowInstance { get; private set; }

    public ChangeRootFlowItemFlow ChangeRootFlowItemFlowInstance { get; private set; }

    public ChangeFlowRemarkItemFlow ChangeFlowRemarkItemFlowInstance { get; private set; }

    public AddRemoveFlowChartWirePointFlow AddRemoveFlowChartWirePointFlowInstance { get; private set; }

    public ChangeWireItemFlow ChangeWireItemFlowInstance { get; private set; }

    public UpdateStepMapItemsCache UpdateStepMapItemsCacheInstance { get; private set; }

    public ChangePinItemFlow ChangePinItemFlowInstance { get; private set; }

    public ChangeWireItemOrderFlow ChangeWireItemOrderFlowInstance { get; private set; }

    public FlowChartItemResetFlow FlowChartItemResetFlowInstance { get; private set; }

    public ReSelectFlowChartItemFlow ReSelectFlowChartItemFlowInstance { get; private set; }

    public ChangeFlowChartItemDesign ChangeFlowChartItemDesignInstance { get; private set; }

    /// <summary>
    /// Public and null until BuildInstances. The one queue instance has two senders,
    /// ReSelectMapItemFlow and ChangeFlowChartItemDesign, so both entry points feed the same
    /// conversion stages behind it.
    /// </summary>
    public TaskAsynchronizer _AsynchronizeQueueSingleTask = null;
    public Terminator _TerminateAnything = null;


    /// <summary>
    /// Creates the twenty-one sub-flows. The queue and the terminator are created later, in
    /// BuildInstances, together with the sub-flows' own components.
    /// </summary>
    public ChangeItemFlow()
    {
      ChangeCodeStepItemFlowInstance = new ChangeCodeStepItemFlow();
      RenderFlowMapItemsFlowInstance = new RenderFlowMapItemsFlow();
      RenderStepMapItemsFlowInstance = new RenderStepMapItemsFlow();
      RenderNavigationBarFlowInstance = new RenderNavigationBarFlow();
      RenderToolBarButtonsInstance = new RenderToolBarButtons();
      RenderFlowChartFlowInstance = new RenderFlowChartFlow();
      ReSelectMapItemFlowInstance = new ReSelectMapItemFlow();
      ConvertToAppDefinitionFlowInstance = new ConvertToAppDefinitionFlow();
      ConvertToFileContentFlowInstance = new ConvertToFileContentFlow();
      RenderFileContentFlowInstance = new RenderFileContentFlow();
      ChangeFlowStepItemFlowInstance = new ChangeFlowStepItemFlow();
      ChangeRootFlowItemFlowInstance = new ChangeRootFlowItemFlow();
      ChangeFlowRemarkItemFlowInstance = new ChangeFlowRemarkItemFlow();
      AddRemoveFlowChartWirePointFlowInstance = new AddRemoveFlowChartWirePointFlow();
      ChangeWireItemFlowInstance = new ChangeWireItemFlow();
      UpdateStepMapItemsCacheInstance = new UpdateStepMapItemsCache();
      ChangePinItemFlowInstance = new ChangePinItemFlow();
      ChangeWireItemOrderFlowInstance = new ChangeWireItemOrderFlow();
      FlowChartItemResetFlowInstance = new FlowChartItemResetFlow();
      ReSelectFlowChartItemFlowInstance = new ReSelectFlowChartItemFlow();
      ChangeFlowChartItemDesignInstance = new ChangeFlowChartItemDesign();
    }

    /// <summary>
    /// Creates the queue with TaskLockOptions.QueueSingleTask and the terminator first, then lets
    /// each sub-flow create its components from the shared appBuilder.
    /// </summary>
    public void BuildInstances(
      AppBuilder appBuilder)
    {
      _AsynchronizeQueueSingleTask = new TaskAsynchronizer(TaskLockOptions.QueueSingleTask);
      _TerminateAnything = new Terminator();
      ChangeCodeStepItemFlowInstance.BuildInstances(appBuilder);
      RenderFlowMapItemsFlowInstance.BuildInstances(appBuilder);
      RenderStepMapItemsFlowInstance.BuildInstances(appBuilder);
      RenderNavigationBarFlowInstance.BuildInstances(appBuilder);
      RenderToolBarButtonsInstance.BuildInstances(appBuilder);
      RenderFlowChartFlowInstance.BuildInstances(appBuilder);
      ReSelectMapItemFlowInstance.BuildInstances(appBuilder);
      ConvertToAppDefinitionFlowInstance.BuildInstances(appBuilder);
      ConvertToFileContentFlowInstance.BuildInstances(appBuilder);
      RenderFileContentFlowInstance.BuildInstances(appBuilder);
      ChangeFlowStepItemFlowInstance.BuildInstances(appBuilder);
      ChangeRootFlowItemFlowInstance.BuildInstances(appBuilder);
      ChangeFlowRemarkItemFlowInstance.BuildInstances(appBuilder);
      AddRemoveFlowChartWirePointFlowInstance.BuildInstances(appBuilder);
      ChangeWireItemFlowInstance.BuildInstances(appBuilder);
      UpdateStepMapItemsCacheInstance.BuildInstances(appBuilder);
      ChangePinItemFlowInstance.BuildInstances(appBuilder);
      ChangeWireItemOrderFlowInstance.BuildInstances(appBuilder);
      FlowChartItemResetFlowInstance.BuildInstances(appBuilder);
      ReSelectFlowChartItemFlowInstance.BuildInstances(appBuilder);
      ChangeFlowChartItemDesignInstance.BuildInstances(appBuilder);
    }

    /// <summary>
    /// Connects the sub-flows to one another first and then lets each sub-flow wire its own inside.
    /// Nothing fires during building, so the order of these subscriptions does not change the
    /// result.
    /// </summary>
    public void BuildFlows()
    {
      // Five change flows feed UpdateStepMapItemsCache: code step, flow step, root flow, wire and
      // pin. A change of any of them therefore refreshes the cache and then every later stage.
      ChangeCodeStepItemFlowInstance.TriggerOut += UpdateStepMapItemsCacheInstance.TriggerIn;
      RenderFlowMapItemsFlowInstance.TriggerOut += RenderStepMapItemsFlowInstance.TriggerIn;
      RenderStepMapItemsFlowInstance.TriggerOut += RenderNavigationBarFlowInstance.TriggerIn;
      // The toolbar follows the charted flow, which an added or removed root flow changes: the
      // add-new buttons are off while no flow is charted.
      RenderNavigationBarFlowInstance.TriggerOut += RenderToolBarButtonsInstance.TriggerIn;
      RenderToolBarButtonsInstance.TriggerOut += RenderFlowChartFlowInstance.TriggerIn;
      // After the chart is drawn, the flow-chart selection is restored and then the map selection,
      // before anything reaches the queue.
      RenderFlowChartFlowInstance.TriggerOut += ReSelectFlowChartItemFlowInstance.TriggerIn;
      // The conversion stages run only after the queue. Each render stage before it has already
      // run by the time the queue receives the trigger.
      ReSelectMapItemFlowInstance.TriggerOut += _AsynchronizeQueueSingleTask.DefaultInputPin;
      _AsynchronizeQueueSingleTask.DefaultOutputPin += ConvertToAppDefinitionFlowInstance.TriggerIn;
      ConvertToAppDefinitionFlowInstance.TriggerOut += ConvertToFileContentFlowInstance.TriggerIn;
      ConvertToFileContentFlowInstance.TriggerOut += RenderFileContentFlowInstance.TriggerIn;
      // The chain ends at the terminator; nothing else is attached to RenderFileContentFlow here.
      RenderFileContentFlowInstance.TriggerOut += _TerminateAnything.DefaultInputPin;
      ChangeFlowStepItemFlowInstance.TriggerOut += UpdateStepMapItemsCacheInstance.TriggerIn;
      ChangeRootFlowItemFlowInstance.TriggerOut += UpdateStepMapItemsCacheInstance.TriggerIn;
      // Remark changes enter at RenderFlowChartFlow. For example, editing a remark skips the cache
      // update and the flow map, step map, navigation bar and toolbar, and runs flow chart, both
      // reselects, queue, app definition, file content and rendered file content.
      ChangeFlowRemarkItemFlowInstance.TriggerOut += RenderFlowChartFlowInstance.TriggerIn;
      // Adding or removing a wire point, like changing wire order or resetting items below, also
      // changes only the chart, so these flows also enter at the chart stage.
      AddRemoveFlowChartWirePointFlowInstance.TriggerOut += RenderFlowChartFlowInstance.TriggerIn;
      ChangeWireItemFlowInstance.TriggerOut += UpdateStepMapItemsCacheInstance.TriggerIn;
      UpdateStepMapItemsCacheInstance.TriggerOut += RenderFlowMapItemsFlowInstance.TriggerIn;
      ChangePinItemFlowInstance.TriggerOut += UpdateStepMapItemsCacheInstance.TriggerIn;
      ChangeWireItemOrderFlowInstance.TriggerOut += RenderFlowChartFlowInstance.TriggerIn;
      FlowChartItemResetFlowInstance.TriggerOut += RenderFlowChartFlowInstance.TriggerIn;
      ReSelectFlowChartItemFlowInstance.TriggerOut += ReSelectMapItemFlowInstance.TriggerIn;
      // Design changes go straight to the queue. No map, chart or selection stage runs for them,
      // only the conversion and file rendering stages.
      ChangeFlowChartItemDesignInstance.TriggerOut += _AsynchronizeQueueSingleTask.DefaultInputPin;
      // Each sub-flow wires its internal chain. A sub-flow that raises TriggerOut through Invoke
      // needs the outer subscription above before it first fires.
      ChangeCodeStepItemFlowInstance.BuildFlows();
      RenderFlowMapItemsFlowInstance.BuildFlows();
      RenderStepMapItemsFlowInstance.BuildFlows();
      RenderNavigationBarFlowInstance.BuildFlows();
      RenderToolBarButtonsInstance.BuildFlows();
      RenderFlowChartFlowInstance.BuildFlows();
      ReSelectMapItemFlowInstance.BuildFlows();
      ConvertToAppDefinitionFlowInstance.BuildFlows();
      ConvertToFileContentFlowInstance.BuildFlows();
      RenderFileContentFlowInstance.BuildFlows();
      ChangeFlowStepItemFlowInstance.BuildFlows();
      ChangeRootFlowItemFlowInstance.BuildFlows();
      ChangeFlowRemarkItemFlowInstance.BuildFlows();
      AddRemoveFlowChartWirePointFlowInstance.BuildFlows();
      ChangeWireItemFlowInstance.BuildFlows();
      UpdateStepMapItemsCacheInstance.BuildFlows();
      ChangePinItemFlowInstance.BuildFlows();
      ChangeWireItemOrderFlowInstance.BuildFlows();
      FlowChartItemResetFlowInstance.BuildFlows();
      ReSelectFlowChartItemFlowInstance.BuildFlows();
      ChangeFlowChartItemDesignInstance.BuildFlows();
    }

    /// <summary>
    /// Passes the same value to every sub-flow. The queue and the terminator are not configured.
    /// </summary>
    public void Configure(
      object value)
    {
      ChangeCodeStepItemFlowInstance.Configure(value);
      RenderFlowMapItemsFlowInstance.Configure(value);
      RenderStepMapItemsFlowInstance.Configure(value);
      RenderNavigationBarFlowInstance.Configure(value);
      RenderToolBarButtonsInstance.Configure(value);
      RenderFlowChartFlowInstance.Configure(value);
      ReSelectMapItemFlowInstance.Configure(value);
      ConvertToAppDefinitionFlowInstance.Configure(value);
      ConvertToFileContentFlowInstance.Configure(value);
      RenderFileContentFlowInstance.Configure(value);
      ChangeFlowStepItemFlowInstance.Configure(value);
      ChangeRootFlowItemFlowInstance.Configure(value);
      ChangeFlowRemarkItemFlowInstance.Configure(value);
      AddRemoveFlowChartWirePointFlowInstance.Configure(value);
      ChangeWireItemFlowInstance.Configure(value);
      UpdateStepMapItemsCacheInstance.Configure(value);
      ChangePinItemFlowInstance.Configure(value);
      ChangeWireItemOrderFlowInstance.Configure(value);
      FlowChartItemResetFlowInstance.Configure(value);
      ReSelectFlowChartItemFlowInstance.Configure(value);
      ChangeFlowChartItemDesignInstance.Configure(value);
    }

    /// <summary>
    /// Passes the same value to every sub-flow, in the same order as construction and
    /// configuration.
    /// </summary>
    public void Initialize(
      object value)
    {
      ChangeCodeStepItemFlowInstance.Initialize(value);
      RenderFlowMapItemsFlowInstance.Initialize(value);
      RenderStepMapItemsFlowInstance.Initialize(value);
      RenderNavigationBarFlowInstance.Initialize(value);
      RenderToolBarButtonsInstance.Initialize(value);
      RenderFlowChartFlowInstance.Initialize(value);
      ReSelectMapItemFlowInstance.Initialize(value);
      ConvertToAppDefinitionFlowInstance.Initialize(value);
      ConvertToFileContentFlowInstance.Initialize(value);
      RenderFileContentFlowInstance.Initialize(value);
      ChangeFlowStepItemFlowInstance.Initialize(value);
      ChangeRootFlowItemFlowInstance.Initialize(value);
      ChangeFlowRemarkItemFlowInstance.Initialize(value);
      AddRemoveFlowChartWirePointFlowInstance.Initialize(value);
      ChangeWireItemFlowInstance.Initialize(value);
      UpdateStepMapItemsCacheInstance.Initialize(value);
      ChangePinItemFlowInstance.Initialize(value);
      ChangeWireItemOrderFlowInstance.Initialize(value);
      FlowChartItemResetFlowInstance.Initialize(value);
      ReSelectFlowChartItemFlowInstance.Initialize(value);
      ChangeFlowChartItemDesignInstance.Initialize(value);
    }
  }


  /// <summary>
  /// Merges the add, edit and remove flows for code steps into one TriggerOut. ChangeItemFlow
  /// connects that output to the step map cache update.
  /// </summary>
  public class ChangeCodeStepItemFlow
  {
    public AddNewCodeStepItemFlow AddNewCodeStepItemFlowInstance { get; private set; }

    public EditCodeStepFlowMapItemFlow EditCodeStepFlowMapItemFlowInstance { get; private set; }

    public EditCodeStepStepMapItemFlow EditCodeStepStepMapItemFlowInstance { get; private set; }

    public RemoveCodeStepFlowMapItemFlow RemoveCodeStepFlowMapItemFlowInstance { get; private set; }

    public RemoveCodeStepStepMapItemFlow RemoveCodeStepStepMapItemFlowInstance { get; private set; }

    /// <summary>
    /// Raised when any of the five sub-flows finishes. At least one subscriber must exist before
    /// then, because it is raised with Invoke and no null check.
    /// </summary>
    public event Action TriggerOut;

    public ChangeCodeStepItemFlow()
    {
      AddNewCodeStepItemFlowInstance = new AddNewCodeStepItemFlow();
      EditCodeStepFlowMapItemFlowInstance = new EditCodeStepFlowMapItemFlow();
      EditCodeStepStepMapItemFlowInstance = new EditCodeStepStepMapItemFlow();
      RemoveCodeStepFlowMapItemFlowInstance = new RemoveCodeStepFlowMapItemFlow();
      RemoveCodeStepStepMapItemFlowInstance = new RemoveCodeStepStepMapItemFlow();
    }

    /// <summary>
    /// Passes the builder on unchanged. This flow has no components of its own besides the five
    /// sub-flows.
    /// </summary>
    public void BuildInstances(AppBuilder appBuilder)
    {
      AddNewCodeStepItemFlowInstance.BuildInstances(appBuilder);
      EditCodeStepFlowMapItemFlowInstance.BuildInstances(appBuilder);
      EditCodeStepStepMapItemFlowInstance.BuildInstances(appBuilder);
      RemoveCodeStepFlowMapItemFlowInstance.BuildInstances(appBuilder);
      RemoveCodeStepStepMapItemFlowInstance.BuildInstances(appBuilder);
    }

    /// <summary>
    /// Forwards each sub-flow's output to TriggerOut before the sub-flows wire their own chains.
    /// </summary>
    public void BuildFlows()
    {
      // The lambda reads TriggerOut each time it fires, so subscribers added later are still
      // reached. A method group taken from TriggerOut here would instead bind to the handler list
      // as it stood at this moment.
      AddNewCodeStepItemFlowInstance.TriggerOut += () => TriggerOut.Invoke();
      EditCodeStepFlowMapItemFlowInstance.TriggerOut += () => TriggerOut.Invoke();
      EditCodeStepStepMapItemFlowInstance.TriggerOut += () => TriggerOut.Invoke();
      RemoveCodeStepFlowMapItemFlowInstance.TriggerOut += () => TriggerOut.Invoke();
      RemoveCodeStepStepMapItemFlowInstance.TriggerOut += () => TriggerOut.Invoke();
      // Each sub-flow connects its own components after the forwarding above is in place.
      AddNewCodeStepItemFlowInstance.BuildFlows();
      EditCodeStepFlowMapItemFlowInstance.BuildFlows();
      EditCodeStepStepMapItemFlowInstance.BuildFlows();
      RemoveCodeStepFlowMapItemFlowInstance.BuildFlows();
      RemoveCodeStepStepMapItemFlowInstance.BuildFlows();
    }

    public void Configure(object value)
    {
      AddNewCodeStepItemFlowInstance.Configure(value);
      EditCodeStepFlowMapItemFlowInstance.Configure(value);
      EditCodeStepStepMapItemFlowInstance.Configure(value);
      RemoveCodeStepFlowMapItemFlowInstance.Configure(value);
      RemoveCodeStepStepMapItemFlowInstance.Configure(value);
    }

    public void Initialize(object value)
    {
      AddNewCodeStepItemFlowInstance.Initialize(value);
      EditCodeStepFlowMapItemFlowInstance.Initialize(value);
      EditCodeStepStepMapItemFlowInstance.Initialize(value);
      RemoveCodeStepFlowMapItemFlowInstance.Initialize(value);
      RemoveCodeStepStepMapItemFlowInstance.Initialize(value);
    }
  }

  /// <summary>
  /// Handles the add-new code step button: it takes a flow map item from a cache, prepares a new
  /// item, lets the user edit its values, adds it and stores it in the shared item cache. It then
  /// raises a trigger that carries no data.
  /// </summary>
  public class AddNewCodeStepItemFlow
  {
    /// <summary>
    /// Created in the constructor, unlike the other components, so it exists when BuildInstances
    /// passes appBuilder to it.
    /// </summary>
    public EditFlowMapItemValuesFlow EditFlowMapItemValuesFlowInstance { get; private set; }

    /// <summary>
    /// Private components that belong to this flow alone. Only _SendUIControls and _ItemCache are
    /// references to the shared instances from AppSingleInstances; all the others are new objects.
    /// </summary>
    SendUIControls _SendUIControls = null;
    HandleButtonClickEvent _HandleButtonClickEvent = null;
    AppFlowMapItemCache _AppFlowMapItemCache = null;
    PrepareNewFlowMapItem _PrepareNewFlowMapItem = null;
    SplitTwoFlowMapItems _SplitTwoFlowMapItems = null;
    AddFlowMapItem _AddFlowMapItem = null;
    ItemCache _ItemCache = null;
    SetItemCache _SetItemCache = null;

    /// <summary>
    /// Public pins, null until BuildInstances.
    /// </summary>
    public TaskAsynchronizer<AppFlowMapItem> _AsynchronizeQueueSingleTask = null;
    public ConvertToTrigger<IItem> _ConvertAnythingToTrigger1 = null;
    public Terminator<AppFlowMapItem> _TerminateAnything = null;
    /// <summary>
    /// Has no parameters, so the item that SetItemCache outputs goes no further; only the fact that
    /// a change happened reaches ChangeCodeStepItemFlow.
    /// </summary>
    public event Action TriggerOut; void RaiseTriggerOut() => TriggerOut.Invoke();

    public AddNewCodeStepItemFlow()
    {
      EditFlowMapItemValuesFlowInstance = new EditFlowMapItemValuesFlow();
    }

    /// <summary>
    /// Must run after AppSingleInstances.BuildInstances, or the two shared references copied here
    /// are null and BuildFlows throws on its first subscription.
    /// </summary>
    public void BuildInstances(AppBuilder appBuilder)
    {
      // The shared sender. Its AddNewCodeStepControl event starts this chain.
      _SendUIControls = appBuilder.SingleInstances.SendUIControlsInstance;
      _HandleButtonClickEvent = new HandleButtonClickEvent();
      _AppFlowMapItemCache = new AppFlowMapItemCache();
      _PrepareNewFlowMapItem = new PrepareNewFlowMapItem();
      _SplitTwoFlowMapItems = new SplitTwoFlowMapItems();
      _AddFlowMapItem = new AddFlowMapItem();
      // The shared cache. Its InstanceOut supplies the cache object that SetItemCache writes into.
      _ItemCache = appBuilder.SingleInstances.ItemCacheInstance;
      _SetItemCache = new SetItemCache();
      _AsynchronizeQueueSingleTask = new TaskAsynchronizer<AppFlowMapItem>(TaskLockOptions.QueueSingleTask);
      _ConvertAnythingToTrigger1 = new ConvertToTrigger<IItem>();
      _TerminateAnything = new Terminator<AppFlowMapItem>();
      EditFlowMapItemValuesFlowInstance.BuildInstances(appBuilder);
    }

    /// <summary>
    /// Data moves from the button click through cache, prepare, edit, split, queue, add and cache
    /// update, and ends as a trigger with no data.
    /// </summary>
    public void BuildFlows()
    {
      // Each raise of this event from the shared sender enters this chain through the click
      // handler.
      _SendUIControls.AddNewCodeStepControl += _HandleButtonClickEvent.In;
      // The click is passed on to the flow map item cache, whose output becomes the source of the
      // new item.
      _HandleButtonClickEvent.Out += _AppFlowMapItemCache.SendValueInputPin;
      // The cached flow map item is handed to the step that prepares a new code step item from it.
      _AppFlowMapItemCache.ValueOutputPin += _PrepareNewFlowMapItem.NewCodeStepItem;
      // The prepared item passes through the nested edit flow before the add step sees it.
      _PrepareNewFlowMapItem.Out += EditFlowMapItemValuesFlowInstance.DefaultInputPin;
      // The edited result is split into two flow map items, with one sent to each output pin.
      EditFlowMapItemValuesFlowInstance.DefaultOutputPin += _SplitTwoFlowMapItems.InputPin;
      // One of the two split items ends at the terminator; only OutputPin2 continues to the add
      // step.
      _SplitTwoFlowMapItems.OutputPin1 += _TerminateAnything.DefaultInputPin;
      // The add step runs behind its own queue, created with QueueSingleTask, separate from the
      // queue in ChangeItemFlow.
      _SplitTwoFlowMapItems.OutputPin2 += _AsynchronizeQueueSingleTask.DefaultInputPin;
      // The add step receives the item only after it has passed the flow's own queue.
      _AsynchronizeQueueSingleTask.DefaultOutputPin += _AddFlowMapItem.NewCodeStepItem;
      // The added item is one of the two inputs of SetItemCache; the other is the cache instance
      // below.
      _AddFlowMapItem.Out += _SetItemCache.ItemIn;
      // Subscribed before the converter's input is connected; nothing fires during building, so
      // the order has no effect.
      _ConvertAnythingToTrigger1.DefaultOutputPin += RaiseTriggerOut;
      // The shared cache sends its instance into SetItemCache. This connects this flow to the same
      // cache object that every other flow holding ItemCacheInstance uses.
      _ItemCache.InstanceOut += _SetItemCache.ItemCacheIn;
      // SetItemCache output is turned into the data-free trigger that RaiseTriggerOut passes on.
      _SetItemCache.Out += _ConvertAnythingToTrigger1.DefaultInputPin;
      // The nested edit flow wires its inside last, after its pins are connected here.
      EditFlowMapItemValuesFlowInstance.BuildFlows();
    }

    /// <summary>
    /// Only the nested edit flow receives the value; none of this flow's own components is
    /// configured.
    /// </summary>
    public void Configure(object value)
    {
      EditFlowMapItemValuesFlowInstance.Configure(value);
    }

    /// <summary>
    /// Only the nested edit flow receives the value; none of this flow's own components is
    /// initialized.
    /// </summary>
    public void Initialize(object value)
    {
      EditFlowMapItemValuesFlowInstance.Initialize(value);
    }
  }
}
