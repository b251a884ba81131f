/*
 * Wires an app-settings editor in which six input flows react to a bin folder text box, a code
 * folder text box, a bin include-subfolder check box, two browse buttons and a namespace text box.
 * Each flow passes the new value through its own SetAppSettings and ends by raising a
 * parameterless DefaultOutputPin. EditAppSettingsFlow owns these flows plus a
 * ConvertToFileContentFlow, routes every DefaultOutputPin into its TriggerIn, and sends its
 * TriggerOut on through PresentFileContent and PresentUndoRedoButtons to a Terminator. Every class
 * follows one lifecycle: construct, BuildInstances, BuildFlows, then Configure and Initialize.
 * BuildFlows dereferences fields that only BuildInstances assigns, so calling it earlier throws
 * NullReferenceException.
 */
using System;
using DALVIZO.AppDesigner.Core.Patterns;
using DALVIZO.AppDesigner.WPF.EventHandler;
using DALVIZO.AppDesigner.WPF.Presenters;
using DALVIZO.AppDesigner.WPF.Senders;
using DALVIZO.AppDesigner.WPF.SlowDowns;
using DALVIZO.AppDesigner.WPF.Setters;
using DALVIZO.AppDesigner.WPF.TypeConverters;
using DALVIZO.AppDesigner.WPF.Steps;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;

namespace DALVIZO.AppDesigner
{
  /// <summary>
  /// The seven child flows are created in the constructor, so their public properties are non-null
  /// straight after construction, before BuildInstances runs.
  /// </summary>
  public class EditAppSettingsFlow
  {
    public EditBinFolderFlow EditBinFolderFlowInstance { get; private set; }
    public ConvertToFileContentFlow ConvertToFileContentFlowInstance { get; private set; }
    public EditCodeFolderFlow EditCodeFolderFlowInstance { get; private set; }
    public EditBinIncludeSubFolderFlow EditBinIncludeSubFolderFlowInstance { get; private set; }
    public BrowseBinFolderFlow BrowseBinFolderFlowInstance { get; private set; }
    public BrowseCodeFolderFlow BrowseCodeFolderFlowInstance { get; private set; }
    public EditNamespaceFlow EditNamespaceFlowInstance { get; private set; }
    

    /// <summary>
    /// This field and the next two stay null until BuildInstances runs; this PresentFileContent is
    /// private to this flow and is a separate instance from any other flow's.
    /// </summary>
    private WPF.Presenters.PresentFileContent _PresentFileContent = null;
    private WPF.Presenters.PresentUndoRedoButtons _PresentUndoRedoButtons = null;
    /// <summary>
    /// Last component of the chain; BuildFlows attaches PresentUndoRedoButtons' DefaultOutputPin to
    /// its DefaultInputPin.
    /// </summary>
    public Terminator _TerminateAnything = null;

    public EditAppSettingsFlow()
    {
      EditBinFolderFlowInstance = new EditBinFolderFlow();
      ConvertToFileContentFlowInstance = new ConvertToFileContentFlow();
      EditCodeFolderFlowInstance = new EditCodeFolderFlow();
      EditBinIncludeSubFolderFlowInstance = new EditBinIncludeSubFolderFlow();
      BrowseBinFolderFlowInstance = new BrowseBinFolderFlow();
      BrowseCodeFolderFlowInstance = new BrowseCodeFolderFlow();
      EditNamespaceFlowInstance = new EditNamespaceFlow();
    }

    /// <summary>
    /// Must run before BuildFlows and Configure, because both dereference the presenters created
    /// here; the same appBuilder is handed to every child so each can take shared instances from
    /// it.
    /// </summary>
    public void BuildInstances(AppBuilder appBuilder)
    {
      _PresentFileContent = new WPF.Presenters.PresentFileContent();
      _PresentUndoRedoButtons = new WPF.Presenters.PresentUndoRedoButtons();
      _TerminateAnything = new Terminator();

      EditBinFolderFlowInstance.BuildInstances(appBuilder);
      ConvertToFileContentFlowInstance.BuildInstances(appBuilder);
      EditCodeFolderFlowInstance.BuildInstances(appBuilder);
      EditBinIncludeSubFolderFlowInstance.BuildInstances(appBuilder);
      BrowseBinFolderFlowInstance.BuildInstances(appBuilder);
      BrowseCodeFolderFlowInstance.BuildInstances(appBuilder);
      EditNamespaceFlowInstance.BuildInstances(appBuilder);
    }

    /// <summary>
    /// This flow's own subscriptions are attached before each child's BuildFlows, so each child's
    /// DefaultOutputPin already has ConvertToFileContentFlow.TriggerIn attached when the child
    /// wires its internal chain.
    /// </summary>
    public void BuildFlows()
    {
      // Example trace: typing in the bin folder text box runs the child chain and raises
      // EditBinFolderFlow.DefaultOutputPin, then ConvertToFileContentFlow.TriggerIn; its
      // TriggerOut then reaches PresentFileContent, PresentUndoRedoButtons and finally the
      // Terminator.
      EditBinFolderFlowInstance.DefaultOutputPin += ConvertToFileContentFlowInstance.TriggerIn;
      ConvertToFileContentFlowInstance.TriggerOut += _PresentFileContent.DefaultInputPin;
      _PresentFileContent.DefaultOutputPin += _PresentUndoRedoButtons.DefaultInputPin;
      _PresentUndoRedoButtons.DefaultOutputPin += _TerminateAnything.DefaultInputPin;

      // The other five input flows share the same TriggerIn, so every settings change, whether
      // typed, toggled or browsed, converges on the one conversion and presentation chain;
      // subscribing a flow twice would run that chain twice per change.
      EditCodeFolderFlowInstance.DefaultOutputPin += ConvertToFileContentFlowInstance.TriggerIn;
      EditBinIncludeSubFolderFlowInstance.DefaultOutputPin += ConvertToFileContentFlowInstance.TriggerIn;
      BrowseBinFolderFlowInstance.DefaultOutputPin += ConvertToFileContentFlowInstance.TriggerIn;
      BrowseCodeFolderFlowInstance.DefaultOutputPin += ConvertToFileContentFlowInstance.TriggerIn;
      EditNamespaceFlowInstance.DefaultOutputPin += ConvertToFileContentFlowInstance.TriggerIn;
      
      // Each child's RaiseDefaultOutputPin invokes DefaultOutputPin without a null check, which
      // works here because the subscriptions above are attached first.
      EditBinFolderFlowInstance.BuildFlows();
      ConvertToFileContentFlowInstance.BuildFlows();
      EditCodeFolderFlowInstance.BuildFlows();
      EditBinIncludeSubFolderFlowInstance.BuildFlows();
      BrowseBinFolderFlowInstance.BuildFlows();
      BrowseCodeFolderFlowInstance.BuildFlows();
      EditNamespaceFlowInstance.BuildFlows();
    }

    /// <summary>
    /// PresentFileContent is the only one of this flow's own components that receives value;
    /// PresentUndoRedoButtons and the Terminator are not configured.
    /// </summary>
    public void Configure(object value)
    {
      _PresentFileContent.Configure(value);
      EditBinFolderFlowInstance.Configure(value);
      ConvertToFileContentFlowInstance.Configure(value);
      EditCodeFolderFlowInstance.Configure(value);
      EditBinIncludeSubFolderFlowInstance.Configure(value);
      BrowseBinFolderFlowInstance.Configure(value);
      BrowseCodeFolderFlowInstance.Configure(value);
      EditNamespaceFlowInstance.Configure(value);
    }

    /// <summary>
    /// Initialization reaches only the child flows; the six input flows below have empty Initialize
    /// bodies.
    /// </summary>
    public void Initialize(object value)
    {
      EditBinFolderFlowInstance.Initialize(value);
      ConvertToFileContentFlowInstance.Initialize(value);
      EditCodeFolderFlowInstance.Initialize(value);
      EditBinIncludeSubFolderFlowInstance.Initialize(value);
      BrowseBinFolderFlowInstance.Initialize(value);
      BrowseCodeFolderFlowInstance.Initialize(value);
      EditNamespaceFlowInstance.Initialize(value);
    }
  }

  /// <summary>
  /// Turns edits in the bin folder text box into a settings update followed by a parameterless
  /// DefaultOutputPin; EditCodeFolderFlow, EditBinIncludeSubFolderFlow and EditNamespaceFlow repeat
  /// this shape with a different control and setter pin.
  /// </summary>
  public class EditBinFolderFlow
  {
    /// <summary>
    /// Raised with no data after the setter's output has been reduced to a trigger; the parent
    /// attaches ConvertToFileContentFlow.TriggerIn to it.
    /// </summary>
    public event Action DefaultOutputPin;

    private WPF.Senders.SendUIControls _SendUIControls = null;
    private WPF.EventHandler.HandleTextBoxTextChangedEvent _HandleTextBoxTextChangedEvent = null;
    private WPF.Setters.SetAppSettings _SetAppSettings = null;
    /// <summary>
    /// Typed on string, but its output takes no argument, which lets the parameterless
    /// RaiseDefaultOutputPin subscribe to it.
    /// </summary>
    public ConvertToTrigger<string> _ConvertAnythingToTrigger1 = null;
 
    public EditBinFolderFlow()
    {
    }

    public void BuildInstances(AppBuilder appBuilder)
    {
      // Taken from appBuilder.SingleInstances rather than constructed, so control events come from
      // the sender the AppBuilder supplies; the other three components are new instances owned by
      // this flow.
      _SendUIControls = appBuilder.SingleInstances.SendUIControlsInstance;
      _HandleTextBoxTextChangedEvent = new HandleTextBoxTextChangedEvent();
      _SetAppSettings = new SetAppSettings();
      _ConvertAnythingToTrigger1 = new ConvertToTrigger<string>();
     }

    public void BuildFlows()
    {
      // Chain: the sender supplies the text box to the handler, the handler feeds
      // SetAppSettings.BinFolderInputPin, the setter's output becomes a trigger, and the trigger
      // raises DefaultOutputPin.
      _SendUIControls.BinFolderTextBoxControl += _HandleTextBoxTextChangedEvent.ControlInputPin;
      _HandleTextBoxTextChangedEvent.DefaultOutputPin += _SetAppSettings.BinFolderInputPin;
      _SetAppSettings.DefaultOutputPin += _ConvertAnythingToTrigger1.DefaultInputPin;
      _ConvertAnythingToTrigger1.DefaultOutputPin += RaiseDefaultOutputPin;
     }

    /// <summary>
    /// Re-raises the trigger as this class's own event by calling DefaultOutputPin directly, so a
    /// subscriber must be attached before the chain fires.
    /// </summary>
    private void RaiseDefaultOutputPin() { DefaultOutputPin(); }

    /// <summary>
    /// Empty; Configure and Initialize exist so the parent can call every child the same way.
    /// </summary>
    public void Configure(object value)
    {
     }

    public void Initialize(object value)
    {
     }
  }

  /// <summary>
  /// Same shape as EditBinFolderFlow, bound to the code folder text box and
  /// SetAppSettings.CodeFolderInputPin.
  /// </summary>
  public class EditCodeFolderFlow
  {
    public event Action DefaultOutputPin;

    private WPF.Senders.SendUIControls _SendUIControls = null;
    private WPF.EventHandler.HandleTextBoxTextChangedEvent _HandleTextBoxTextChangedEvent = null;
    private WPF.Setters.SetAppSettings _SetAppSettings = null;
    public ConvertToTrigger<string> _ConvertAnythingToTrigger1 = null;
 
    public EditCodeFolderFlow()
    {
    }

    public void BuildInstances(AppBuilder appBuilder)
    {
      _SendUIControls = appBuilder.SingleInstances.SendUIControlsInstance;
      _HandleTextBoxTextChangedEvent = new HandleTextBoxTextChangedEvent();
      _SetAppSettings = new SetAppSettings();
      _ConvertAnythingToTrigger1 = new ConvertToTrigger<string>();
     }

    public void BuildFlows()
    {
      _SendUIControls.CodeFolderTextBoxControl += _HandleTextBoxTextChangedEvent.ControlInputPin;
      _HandleTextBoxTextChangedEvent.DefaultOutputPin += _SetAppSettings.CodeFolderInputPin;
      _SetAppSettings.DefaultOutputPin += _ConvertAnythingToTrigger1.DefaultInputPin;
      _ConvertAnythingToTrigger1.DefaultOutputPin += RaiseDefaultOutputPin;
     }

    private void RaiseDefaultOutputPin() { DefaultOutputPin(); }

    public void Configure(object value)
    {
     }

    public void Initialize(object value)
    {
     }
  }

  /// <summary>
  /// Same shape as the text-box flows, but fed by a check box through HandleCheckBoxChangedEvent;
  /// the trigger converter is still typed on string.
  /// </summary>
  public class EditBinIncludeSubFolderFlow
  {
    public event Action DefaultOutputPin;

    private WPF.Senders.SendUIControls _SendUIControls = null;
    private WPF.EventHandler.HandleCheckBoxChangedEvent _HandleCheckBoxChangedEvent = null;
    private WPF.Setters.SetAppSettings _SetAppSettings = null;
    public ConvertToTrigger<string> _ConvertAnythingToTrigger1 = null;
 
    public EditBinIncludeSubFolderFlow()
    {
    }

    public void BuildInstances(AppBuilder appBuilder)
    {
      _SendUIControls = appBuilder.SingleInstances.SendUIControlsInstance;
      _HandleCheckBoxChangedEvent = new HandleCheckBoxChangedEvent();
      _SetAppSettings = new SetAppSettings();
      _ConvertAnythingToTrigger1 = new ConvertToTrigger<string>();
     }

    public void BuildFlows()
    {
      // The check-box handler's output goes to SetAppSettings.BinIncludeSubFolderInputPin; the
      // rest of the chain matches the text-box flows.
      _SendUIControls.BinIncludeSubFolderCheckBoxControl += _HandleCheckBoxChangedEvent.ControlInputPin;
      _HandleCheckBoxChangedEvent.DefaultOutputPin += _SetAppSettings.BinIncludeSubFolderInputPin;
      _SetAppSettings.DefaultOutputPin += _ConvertAnythingToTrigger1.DefaultInputPin;
      _ConvertAnythingToTrigger1.DefaultOutputPin += RaiseDefaultOutputPin;
     }

    private void RaiseDefaultOutputPin() { DefaultOutputPin(); }

    public void Configure(object value)
    {
     }

    public void Initialize(object value)
    {
     }
  }

  /// <summary>
  /// Browse-button variant: a click runs BrowseFolder, and its output passes through
  /// ConvertToRelativePath before reaching SetAppSettings.BinFolderInputPin, the same setter pin
  /// that EditBinFolderFlow uses.
  /// </summary>
  public class BrowseBinFolderFlow
  {
    public event Action DefaultOutputPin;

    private WPF.Senders.SendUIControls _SendUIControls = null;
    private WPF.EventHandler.HandleButtonClickEvent _HandleButtonClickEvent = null;
    private WPF.Senders.SendAsString _SendAsString = null;
    private WPF.Steps.BrowseFolder _BrowseFolder = null;
    private WPF.TypeConverters.ConvertToRelativePath _ConvertToRelativePath = null;
    private WPF.Setters.SetAppSettings _SetAppSettings = null;
    private WPF.Presenters.PresentCodeGeneration _PresentCodeGeneration = null;
    public ConvertToTrigger<string> _ConvertAnythingToTrigger1 = null;
 
    public BrowseBinFolderFlow()
    {
    }

    public void BuildInstances(AppBuilder appBuilder)
    {
      _SendUIControls = appBuilder.SingleInstances.SendUIControlsInstance;
      _HandleButtonClickEvent = new HandleButtonClickEvent();
      _SendAsString = new SendAsString();
      _BrowseFolder = new BrowseFolder();
      _ConvertToRelativePath = new ConvertToRelativePath();
      _SetAppSettings = new SetAppSettings();
      _PresentCodeGeneration = new PresentCodeGeneration();
      _ConvertAnythingToTrigger1 = new ConvertToTrigger<string>();
     }

    public void BuildFlows()
    {
      // Order of the chain: click handler, SendAsString.BinFolderInputPin, BrowseFolder,
      // ConvertToRelativePath, SetAppSettings, ConvertToTrigger, PresentCodeGeneration, then
      // DefaultOutputPin.
      _SendUIControls.BinFolderBrowseControl += _HandleButtonClickEvent.In;
      _HandleButtonClickEvent.Out += _SendAsString.BinFolderInputPin;
      _SendAsString.DefaultOutputPin += _BrowseFolder.DefaultInputPin;
      // The setter receives ConvertToRelativePath's output, not BrowseFolder's output directly.
      _BrowseFolder.DefaultOutputPin += _ConvertToRelativePath.In;
      _ConvertToRelativePath.Out += _SetAppSettings.BinFolderInputPin;
      _SetAppSettings.DefaultOutputPin += _ConvertAnythingToTrigger1.DefaultInputPin;
      // Unlike the text-box flows, the trigger goes through PresentCodeGeneration, and
      // DefaultOutputPin is raised only from its Out.
      _ConvertAnythingToTrigger1.DefaultOutputPin += _PresentCodeGeneration.In;
      _PresentCodeGeneration.Out += RaiseDefaultOutputPin;
     }

    private void RaiseDefaultOutputPin() { DefaultOutputPin(); }

    public void Configure(object value)
    {
     }

    public void Initialize(object value)
    {
     }
  }

  /// <summary>
  /// Same chain as BrowseBinFolderFlow, bound to the code folder browse control and the CodeFolder
  /// pins of SendAsString and SetAppSettings.
  /// </summary>
  public class BrowseCodeFolderFlow
  {
    public event Action DefaultOutputPin;

    private WPF.Senders.SendUIControls _SendUIControls = null;
    private WPF.EventHandler.HandleButtonClickEvent _HandleButtonClickEvent = null;
    private WPF.Senders.SendAsString _SendAsString = null;
    private WPF.Steps.BrowseFolder _BrowseFolder = null;
    private WPF.TypeConverters.ConvertToRelativePath _ConvertToRelativePath = null;
    private WPF.Setters.SetAppSettings _SetAppSettings = null;
    private WPF.Presenters.PresentCodeGeneration _PresentCodeGeneration = null;
    public ConvertToTrigger<string> _ConvertAnythingToTrigger1 = null;
 
    public BrowseCodeFolderFlow()
    {
    }

    public void BuildInstances(AppBuilder appBuilder)
    {
      _SendUIControls = appBuilder.SingleInstances.SendUIControlsInstance;
      _HandleButtonClickEvent = new HandleButtonClickEvent();
      _SendAsString = new SendAsString();
      _BrowseFolder = new BrowseFolder();
      _ConvertToRelativePath = new ConvertToRelativePath();
      _SetAppSettings = new SetAppSettings();
      _PresentCodeGeneration = new PresentCodeGeneration();
      _ConvertAnythingToTrigger1 = new ConvertToTrigger<string>();
     }

    public void BuildFlows()
    {
      // SendAsString and SetAppSettings must both use their CodeFolder pins here; swapping either
      // for a BinFolder pin would send a code folder browse into the bin folder path.
      _SendUIControls.CodeFolderBrowseControl += _HandleButtonClickEvent.In;
      _HandleButtonClickEvent.Out += _SendAsString.CodeFolderInputPin;
      _SendAsString.DefaultOutputPin += _BrowseFolder.DefaultInputPin;
      _BrowseFolder.DefaultOutputPin += _ConvertToRelativePath.In;
      _ConvertToRelativePath.Out += _SetAppSettings.CodeFolderInputPin;
      _SetAppSettings.DefaultOutputPin += _ConvertAnythingToTrigger1.DefaultInputPin;
      _ConvertAnythingToTrigger1.DefaultOutputPin += _PresentCodeGeneration.In;
      _PresentCodeGeneration.Out += RaiseDefaultOutputPin;
     }

    private void RaiseDefaultOutputPin() { DefaultOutputPin(); }

    public void Configure(object value)
    {
     }

    public void Initialize(object value)
    {
     }
  }

  /// <summary>
  /// Same shape as EditBinFolderFlow, bound to the namespace text box and
  /// SetAppSettings.NamespaceInputPin.
  /// </summary>
  public class EditNamespaceFlow
  {
    public event Action DefaultOutputPin;

    private WPF.Senders.SendUIControls _SendUIControls = null;
    private WPF.EventHandler.HandleTextBoxTextChangedEvent _HandleTextBoxTextChangedEvent = null;
    private WPF.Setters.SetAppSettings _SetAppSettings = null;
    public ConvertToTrigger<string> _ConvertAnythingToTrigger1 = null;
 
    public EditNamespaceFlow()
    {
    }

    public void BuildInstances(AppBuilder appBuilder)
    {
      _SendUIControls = appBuilder.SingleInstances.SendUIControlsInstance;
      _HandleTextBoxTextChangedEvent = new HandleTextBoxTextChangedEvent();
      _SetAppSettings = new SetAppSettings();
      _ConvertAnythingToTrigger1 = new ConvertToTrigger<string>();
     }

    public void BuildFlows()
    {
      // Each flow builds its own HandleTextBoxTextChangedEvent and SetAppSettings instances, so
      // only the sender is obtained from the AppBuilder.
      _SendUIControls.NamespaceTextBoxControl += _HandleTextBoxTextChangedEvent.ControlInputPin;
      _HandleTextBoxTextChangedEvent.DefaultOutputPin += _SetAppSettings.NamespaceInputPin;
      _SetAppSettings.DefaultOutputPin += _ConvertAnythingToTrigger1.DefaultInputPin;
      _ConvertAnythingToTrigger1.DefaultOutputPin += RaiseDefaultOutputPin;
     }

    private void RaiseDefaultOutputPin() { DefaultOutputPin(); }

    public void Configure(object value)
    {
     }

    public void Initialize(object value)
    {
     }
  }
}
