/*
 * Routes typed changes to the app definition text, together with Undo and Redo button clicks,
 * through PresentUndoRedoButtons into ParseFileContentFlow, which starts one long chain. That
 * chain presents exceptions, prepares and presents maps, and finds previously selected items
 * through two caches. It then renders the navigation bar, the flow chart and the toolbar buttons,
 * reselects a flow chart item, presents app settings and ends in a Terminator. The ItemCache taken
 * from the AppBuilder sends its instance to both FindPreviousSelectedItem and SetItemCache. The
 * lifecycle matches the other flows: construct, BuildInstances, BuildFlows, then Configure and
 * Initialize.
 */
using System;
using DALVIZO.AppDesigner.Core.Patterns;
using DALVIZO.AppDesigner.WPF.EventHandler;
using DALVIZO.AppDesigner.WPF.Finders;
using DALVIZO.AppDesigner.WPF.Presenters;
using DALVIZO.AppDesigner.WPF.Senders;
using DALVIZO.AppDesigner.WPF.Setters;
using DALVIZO.AppDesigner.WPF.SlowDowns;
using DALVIZO.AppDesigner.WPF.TypeConverters;
using DALVIZO.AppDesigner.WPF.Steps;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;

namespace DALVIZO.AppDesigner
{
  /// <summary>
  /// The nine child flows are created in the constructor, so their properties exist before
  /// BuildInstances; everything else stays null until BuildInstances.
  /// </summary>
  public class EditTextFlow
  {
    public ParseFileContentFlow ParseFileContentFlowInstance { get; private set; }
    public PresentExceptionsFlow PresentExceptionsFlowInstance { get; private set; }
    public PrepareMapsFlow PrepareMapsFlowInstance { get; private set; }
    public PresentMapsFlow PresentMapsFlowInstance { get; private set; }
    public RenderNavigationBarFlow RenderNavigationBarFlowInstance { get; private set; }
    public RenderFlowChartFlow RenderFlowChartFlowInstance { get; private set; }
    public ReSelectFlowChartItemFlow ReSelectFlowChartItemFlowInstance { get; private set; }
    public PresentAppSettingsFlow PresentAppSettingsFlowInstance { get; private set; }
    public RenderToolBarButtons RenderToolBarButtonsInstance { get; private set; }
    
    /// <summary>
    /// Undo and redo use two separate handler instances so that their clicks reach different steps;
    /// one shared instance would send both clicks to the same outputs.
    /// </summary>
    private WPF.EventHandler.HandleButtonClickEvent _HandleRedoButtonClickEvent = null;
    private WPF.EventHandler.HandleButtonClickEvent _HandleUndoButtonClickEvent = null;
    private WPF.EventHandler.HandleTextChangedEvent _HandleTextChangedEvent = null;
    /// <summary>
    /// Every text change from _HandleTextChangedEvent passes through this before it reaches
    /// SetAppDefinitionFileContent.StringInputPin.
    /// </summary>
    private WPF.SlowDowns.SlowDownTextChangedEvent _SlowDownTextChangedEvent = null;
    private WPF.Steps.SetAppDefinitionFileContent _SetAppDefinitionFileContent = null;
    private WPF.Steps.UndoTextChangings _UndoTextChangings = null;
    private WPF.Steps.RedoTextChangings _RedoTextChangings = null;
    private WPF.Presenters.PresentFileContent _PresentFileContent = null;
    private WPF.Presenters.PresentUndoRedoButtons _PresentUndoRedoButtons = null;
    private WPF.Finders.FindPreviousSelectedFlowMapItem _FindPreviousSelectedFlowMapItem = null;
    /// <summary>
    /// Created locally, unlike _ItemCache, which comes from appBuilder.SingleInstances; it sits
    /// between FindPreviousSelectedFlowMapItem and the navigation-bar trigger.
    /// </summary>
    private Contracts.DataTypes.AppFlowMapItemCache _AppFlowMapItemCache = null;
    private WPF.Finders.FindPreviousSelectedItem _FindPreviousSelectedItem = null;
    private WPF.Setters.SetItemCache _SetItemCache = null;
    private WPF.Caches.ItemCache _ItemCache = null;
    private WPF.Senders.SendUIControls _SendUIControls = null;
    public Synchronizer _SynchronizeTrigger = null;
    public ConvertToTrigger<Contracts.DataTypes.AppFlowMapItem> _ConvertAnythingToTrigger1 = null;
    public ConvertToTrigger<Contracts.Interfaces.IItem> _ConvertAnythingToTrigger2 = null;
    public Terminator _TerminateAnything = null;

    public EditTextFlow()
    {
      ParseFileContentFlowInstance = new ParseFileContentFlow();
      PresentExceptionsFlowInstance = new PresentExceptionsFlow();
      PrepareMapsFlowInstance = new PrepareMapsFlow();
      PresentMapsFlowInstance = new PresentMapsFlow();
      RenderNavigationBarFlowInstance = new RenderNavigationBarFlow();
      RenderFlowChartFlowInstance = new RenderFlowChartFlow();
      ReSelectFlowChartItemFlowInstance = new ReSelectFlowChartItemFlow();
      PresentAppSettingsFlowInstance = new PresentAppSettingsFlow();
      RenderToolBarButtonsInstance = new RenderToolBarButtons();
    }

    public void BuildInstances(AppBuilder appBuilder)
    {
      _HandleRedoButtonClickEvent = new HandleButtonClickEvent();
      _HandleUndoButtonClickEvent = new HandleButtonClickEvent();
      _HandleTextChangedEvent = new HandleTextChangedEvent();
      _SlowDownTextChangedEvent = new SlowDownTextChangedEvent();
      _SetAppDefinitionFileContent = new SetAppDefinitionFileContent();
      _UndoTextChangings = new UndoTextChangings();
      _RedoTextChangings = new RedoTextChangings();
      _PresentFileContent = new PresentFileContent();
      _PresentUndoRedoButtons = new PresentUndoRedoButtons();
      _FindPreviousSelectedFlowMapItem = new FindPreviousSelectedFlowMapItem();
      _AppFlowMapItemCache = new Contracts.DataTypes.AppFlowMapItemCache();
      _FindPreviousSelectedItem = new FindPreviousSelectedItem();
      _SetItemCache = new SetItemCache();
      // Taken from the AppBuilder rather than constructed, as is _SendUIControls on the next line;
      // BuildFlows attaches two consumers to its InstanceOut.
      _ItemCache = appBuilder.SingleInstances.ItemCacheInstance;
      _SendUIControls = appBuilder.SingleInstances.SendUIControlsInstance;
      _SynchronizeTrigger = new Synchronizer();
      _ConvertAnythingToTrigger1 = new ConvertToTrigger<Contracts.DataTypes.AppFlowMapItem>();
      _ConvertAnythingToTrigger2 = new ConvertToTrigger<Contracts.Interfaces.IItem>();
      _TerminateAnything = new Terminator();

      ParseFileContentFlowInstance.BuildInstances(appBuilder);
      PresentExceptionsFlowInstance.BuildInstances(appBuilder);
      PrepareMapsFlowInstance.BuildInstances(appBuilder);
      PresentMapsFlowInstance.BuildInstances(appBuilder);
      RenderNavigationBarFlowInstance.BuildInstances(appBuilder);
      RenderFlowChartFlowInstance.BuildInstances(appBuilder);
      ReSelectFlowChartItemFlowInstance.BuildInstances(appBuilder);
      PresentAppSettingsFlowInstance.BuildInstances(appBuilder);
      RenderToolBarButtonsInstance.BuildInstances(appBuilder);
    }

    /// <summary>
    /// This flow's subscriptions are attached before the children's BuildFlows, and every field
    /// used here is assigned only in BuildInstances.
    /// </summary>
    public void BuildFlows()
    {
      // The typed path runs text change, slow-down, SetAppDefinitionFileContent, Synchronizer,
      // then PresentUndoRedoButtons; it bypasses PresentFileContent, which only undo and redo go
      // through.
      _HandleTextChangedEvent.DefaultOutputPin += _SlowDownTextChangedEvent.DefaultInputPin;
      _SlowDownTextChangedEvent.DefaultOutputPin += _SetAppDefinitionFileContent.StringInputPin;
      _SetAppDefinitionFileContent.DefaultOutputPin += _SynchronizeTrigger.DefaultInputPin;
      _SynchronizeTrigger.DefaultOutputPin += _PresentUndoRedoButtons.DefaultInputPin;
      // Undo and redo both end at the same PresentFileContent input, so either click runs the same
      // presentation, button update and parse chain.
      _HandleUndoButtonClickEvent.Out += _UndoTextChangings.DefaultInputPin;
      _UndoTextChangings.DefaultOutputPin += _PresentFileContent.DefaultInputPin;
      _HandleRedoButtonClickEvent.Out += _RedoTextChangings.DefaultInputPin;
      _RedoTextChangings.DefaultOutputPin += _PresentFileContent.DefaultInputPin;
      _PresentFileContent.DefaultOutputPin += _PresentUndoRedoButtons.DefaultInputPin;
      // The only entry into the parse chain: whichever path changed the content, parsing starts
      // only after PresentUndoRedoButtons has run.
      _PresentUndoRedoButtons.DefaultOutputPin += ParseFileContentFlowInstance.TriggerIn;

      ParseFileContentFlowInstance.TriggerOut += PresentExceptionsFlowInstance.TriggerIn;
      PresentExceptionsFlowInstance.TriggerOut += PrepareMapsFlowInstance.TriggerIn;
      PrepareMapsFlowInstance.TriggerOut += PresentMapsFlowInstance.TriggerIn;
      // The map item found here goes into _AppFlowMapItemCache, whose output becomes a trigger, so
      // RenderNavigationBarFlow receives only a signal and no item.
      PresentMapsFlowInstance.TriggerOut += _FindPreviousSelectedFlowMapItem.In;
      _FindPreviousSelectedFlowMapItem.Out += _AppFlowMapItemCache.ValueInputPin;
      _AppFlowMapItemCache.ValueOutputPin += _ConvertAnythingToTrigger1.DefaultInputPin;
      _ConvertAnythingToTrigger1.DefaultOutputPin += RenderNavigationBarFlowInstance.TriggerIn;
      RenderNavigationBarFlowInstance.TriggerOut += RenderFlowChartFlowInstance.TriggerIn;
      // The same pattern for the selected item: FindPreviousSelectedItem feeds SetItemCache, whose
      // Out becomes a trigger for RenderToolBarButtons.
      RenderFlowChartFlowInstance.TriggerOut += _FindPreviousSelectedItem.TriggerIn;
      _FindPreviousSelectedItem.Out += _SetItemCache.ItemIn;
      _SetItemCache.Out += _ConvertAnythingToTrigger2.DefaultInputPin;
      _ConvertAnythingToTrigger2.DefaultOutputPin += RenderToolBarButtonsInstance.TriggerIn;
      // Written before the RenderToolBarButtons link below, but the run order follows the chain:
      // toolbar, reselect, app settings, Terminator.
      ReSelectFlowChartItemFlowInstance.TriggerOut += PresentAppSettingsFlowInstance.DefaultInputPin;
      PresentAppSettingsFlowInstance.DefaultOutputPin += _TerminateAnything.DefaultInputPin;

      RenderToolBarButtonsInstance.TriggerOut += ReSelectFlowChartItemFlowInstance.TriggerIn;
      // Both SetItemCache and FindPreviousSelectedItem receive the shared cache instance through
      // this one event.
      _ItemCache.InstanceOut += _SetItemCache.ItemCacheIn;
      _ItemCache.InstanceOut += _FindPreviousSelectedItem.ItemCacheIn;
      // Clicks on the Undo and Redo buttons come from the shared sender and are routed to the two
      // separate click handlers.
      _SendUIControls.UndoButtonControl += _HandleUndoButtonClickEvent.In;
      _SendUIControls.RedoButtonControl += _HandleRedoButtonClickEvent.In;

      ParseFileContentFlowInstance.BuildFlows();
      PresentExceptionsFlowInstance.BuildFlows();
      PrepareMapsFlowInstance.BuildFlows();
      PresentMapsFlowInstance.BuildFlows();
      RenderNavigationBarFlowInstance.BuildFlows();
      RenderFlowChartFlowInstance.BuildFlows();
      ReSelectFlowChartItemFlowInstance.BuildFlows();
      PresentAppSettingsFlowInstance.BuildFlows();
      RenderToolBarButtonsInstance.BuildFlows();
    }

    /// <summary>
    /// Configure reaches the text-changed handler, the slow-down, PresentFileContent and every
    /// child flow; the other components built here receive no value.
    /// </summary>
    public void Configure(object value)
    {
      _HandleTextChangedEvent.Configure(value);
      _SlowDownTextChangedEvent.Configure(value);
      _PresentFileContent.Configure(value);
      ParseFileContentFlowInstance.Configure(value);
      PresentExceptionsFlowInstance.Configure(value);
      PrepareMapsFlowInstance.Configure(value);
      PresentMapsFlowInstance.Configure(value);
      RenderNavigationBarFlowInstance.Configure(value);
      RenderFlowChartFlowInstance.Configure(value);
      ReSelectFlowChartItemFlowInstance.Configure(value);
      PresentAppSettingsFlowInstance.Configure(value);
      RenderToolBarButtonsInstance.Configure(value);
    }

    /// <summary>
    /// Initialize is forwarded only to the child flows.
    /// </summary>
    public void Initialize(object value)
    {
      ParseFileContentFlowInstance.Initialize(value);
      PresentExceptionsFlowInstance.Initialize(value);
      PrepareMapsFlowInstance.Initialize(value);
      PresentMapsFlowInstance.Initialize(value);
      RenderNavigationBarFlowInstance.Initialize(value);
      RenderFlowChartFlowInstance.Initialize(value);
      ReSelectFlowChartItemFlowInstance.Initialize(value);
      PresentAppSettingsFlowInstance.Initialize(value);
      RenderToolBarButtonsInstance.Initialize(value);
    }
  }
}
