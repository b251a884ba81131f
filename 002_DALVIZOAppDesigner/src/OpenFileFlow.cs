/*
 * Wires the open-file and new-file paths into one chain that hands an app definition on to six
 * child flows. A file picked in OpenFileWindow goes to LoadFile, as does an existing last file
 * reported by OpenLastFileHandler. A new-file menu click, or that handler's new-file output, goes
 * to PrepareNewAppDefinition, and both branches meet at PresentSaveButtons. From there the signal
 * runs through the file name, file content and undo/redo presenters, then through the child flows
 * in turn, and ends at a Terminator. Each lifecycle method does this flow's own work first and
 * then forwards the call to the six children in the same order.
 */
using System.Windows.Controls.Ribbon;
using DALVIZO.AppDesigner.Core.Patterns;
using DALVIZO.AppDesigner.Persistance.Steps;
using DALVIZO.AppDesigner.WPF.Dialogs;
using DALVIZO.AppDesigner.WPF.EventHandler;
using DALVIZO.AppDesigner.WPF.Preparers;
using DALVIZO.AppDesigner.WPF.Presenters;
using DALVIZO.AppDesigner.WPF.Senders;

namespace DALVIZO.AppDesigner
{
    public class OpenFileFlow
    {
        /// <summary>
        /// The child flows are created in the constructor, not in BuildInstances, so these
        /// properties are non-null as soon as the object exists.
        /// </summary>
        public ParseFileContentFlow ParseFileContentFlowInstance { get; private set; }
        public PresentExceptionsFlow PresentExceptionsFlowInstance { get; private set; }
        public PrepareMapsFlow PrepareMapsFlowInstance { get; private set; }
        public PresentMapsFlow PresentMapsFlowInstance { get; private set; }
        public PresentAppSettingsFlow PresentAppSettingsFlowInstance { get; private set; }
        public PresentDefaultFlowChartFlow PresentDefaultFlowChartFlowInstance { get; private set; }

        /// <summary>
        /// Open and New each get their own HandleMenuItemClickEvent instance, so each menu control
        /// drives its own path.
        /// </summary>
        private HandleMenuItemClickEvent _HandleOpenFileClickEvent = null;
        private HandleMenuItemClickEvent _HandleNewFileClickEvent  = null;
        private OpenFileWindow _OpenFileWindow = null;
        private OpenLastFileHandler _OpenLastFileHandler = null;
        private LoadFile _LoadFile = null;
        private PresentSaveButtons _PresentSaveButtons = null;
        private PrepareNewAppDefinition _PrepareNewAppDefinition = null;
        private PresentFileName _PresentFileName = null;
        private PresentFileContent _PresentFileContent = null;
        private PresentUndoRedoButtons _PresentUndoRedoButtons = null;
        private SendUIControls _SendUIControls = null;

        /// <summary>
        /// End point of the whole chain; PresentDefaultFlowChartFlow's output lands here.
        /// </summary>
        public Terminator _TerminateAnything = null;

        public OpenFileFlow()
        {
            //  creation section
            ParseFileContentFlowInstance = new ParseFileContentFlow();
            PresentExceptionsFlowInstance = new PresentExceptionsFlow();
            PrepareMapsFlowInstance = new PrepareMapsFlow();
            PresentMapsFlowInstance = new PresentMapsFlow();
            PresentAppSettingsFlowInstance = new PresentAppSettingsFlow();
            PresentDefaultFlowChartFlowInstance = new PresentDefaultFlowChartFlow();
        }

        /// <summary>
        /// Creates this flow's components, then lets each child create its own. It must run before
        /// BuildFlows, which dereferences every field set here.
        /// </summary>
        public void BuildInstances(AppBuilder appBuilder)
        {
            _HandleOpenFileClickEvent = new HandleMenuItemClickEvent();
            _HandleNewFileClickEvent = new HandleMenuItemClickEvent();
            _OpenFileWindow = new OpenFileWindow();
            _OpenLastFileHandler = new OpenLastFileHandler();
            _LoadFile = new LoadFile();
            _PresentSaveButtons = new PresentSaveButtons();
            _PrepareNewAppDefinition = new PrepareNewAppDefinition();
            _PresentFileName = new PresentFileName();
            _PresentFileContent = new PresentFileContent();
            _PresentUndoRedoButtons = new PresentUndoRedoButtons();
            // Taken from appBuilder.SingleInstances rather than created. Its NewFileControl and
            // OpenFileControl events are the two menu entry points wired in BuildFlows.
            _SendUIControls = appBuilder.SingleInstances.SendUIControlsInstance;
            _TerminateAnything = new Terminator();

            ParseFileContentFlowInstance.BuildInstances(appBuilder);
            PresentExceptionsFlowInstance.BuildInstances(appBuilder);
            PrepareMapsFlowInstance.BuildInstances(appBuilder);
            PresentMapsFlowInstance.BuildInstances(appBuilder);
            PresentAppSettingsFlowInstance.BuildInstances(appBuilder);
            PresentDefaultFlowChartFlowInstance.BuildInstances(appBuilder);
        }

        public void BuildFlows()
        {
            //  wiring section
            _HandleOpenFileClickEvent.Out += _OpenFileWindow.DefaultInputPin;
            _OpenFileWindow.DefaultOutputPin += _LoadFile.DefaultInputPin;
            // The dialog output and this pin feed the same LoadFile input, so the open path
            // continues identically after either one.
            _OpenLastFileHandler.FileExistsOutputPin += _LoadFile.DefaultInputPin;
            _LoadFile.DefaultOutputPin += _PresentSaveButtons.DefaultInputPin;
            _PresentSaveButtons.DefaultOutputPin += _PresentFileName.DefaultInputPin;
            // The new-file branch skips LoadFile and joins the open path at PresentSaveButtons.
            _OpenLastFileHandler.NewFileOutputPin += _PrepareNewAppDefinition.DefaultInputPin;
            _PrepareNewAppDefinition.DefaultOutputPin += _PresentSaveButtons.DefaultInputPin;
            _PresentFileName.DefaultOutputPin += _PresentFileContent.DefaultInputPin;
            _PresentFileContent.DefaultOutputPin += _PresentUndoRedoButtons.DefaultInputPin;
            // Control passes from the leaf components to the child flows here. From this point
            // each child's output feeds the next child's input.
            _PresentUndoRedoButtons.DefaultOutputPin += ParseFileContentFlowInstance.TriggerIn;
            ParseFileContentFlowInstance.TriggerOut += PresentExceptionsFlowInstance.TriggerIn;
            PresentExceptionsFlowInstance.TriggerOut += PrepareMapsFlowInstance.TriggerIn;
            PrepareMapsFlowInstance.TriggerOut += PresentMapsFlowInstance.TriggerIn;
            PresentMapsFlowInstance.TriggerOut += PresentAppSettingsFlowInstance.DefaultInputPin;
            PresentAppSettingsFlowInstance.DefaultOutputPin += PresentDefaultFlowChartFlowInstance.DefaultInputPin;
            PresentDefaultFlowChartFlowInstance.DefaultOutputPin += _TerminateAnything.DefaultInputPin;
            // The menu entry points; each click goes through its own handler before entering the
            // chain.
            _SendUIControls.NewFileControl += _HandleNewFileClickEvent.In;
            _HandleNewFileClickEvent.Out += _PrepareNewAppDefinition.DefaultInputPin;
            _SendUIControls.OpenFileControl += _HandleOpenFileClickEvent.In;

            // The children wire their internal connections only after this flow has attached to
            // their pins.
            ParseFileContentFlowInstance.BuildFlows();
            PresentExceptionsFlowInstance.BuildFlows();
            PrepareMapsFlowInstance.BuildFlows();
            PresentMapsFlowInstance.BuildFlows();
            PresentAppSettingsFlowInstance.BuildFlows();
            PresentDefaultFlowChartFlowInstance.BuildFlows();
        }

        public void Configure(object value)
        {
            // _PresentFileContent is the only one of this flow's own components that takes the
            // value before it is passed to every child.
            _PresentFileContent.Configure(value);

            ParseFileContentFlowInstance.Configure(value);
            PresentExceptionsFlowInstance.Configure(value);
            PrepareMapsFlowInstance.Configure(value);
            PresentMapsFlowInstance.Configure(value);
            PresentAppSettingsFlowInstance.Configure(value);
            PresentDefaultFlowChartFlowInstance.Configure(value);
        }

        public void Initialize(object value)
        {
            // OpenLastFileHandler is initialized before any child flow, with the same value the
            // children receive.
            _OpenLastFileHandler.Initialize(value);

            ParseFileContentFlowInstance.Initialize(value);
            PresentExceptionsFlowInstance.Initialize(value);
            PrepareMapsFlowInstance.Initialize(value);
            PresentMapsFlowInstance.Initialize(value);
            PresentAppSettingsFlowInstance.Initialize(value);
            PresentDefaultFlowChartFlowInstance.Initialize(value);
        }
    }
}
