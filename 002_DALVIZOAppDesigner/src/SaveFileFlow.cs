/*
 * Connects three save triggers to SaveFile, then follows it with a confirmation window and the app
 * settings flow. Save As goes through SaveFileAsWindow, PresentFileName and PresentSaveButtons
 * before reaching SaveFile. The Save menu item and the Save button go straight to SaveFile.
 * SaveFile's output opens SaveFileSuccessfulWindow, then runs the child PresentAppSettingsFlow,
 * which ends at a Terminator.
 */
using System.Windows.Controls.Ribbon;
using DALVIZO.AppDesigner.Core.Patterns;
using DALVIZO.AppDesigner.Persistance.Steps;
using DALVIZO.AppDesigner.WPF.Dialogs;
using DALVIZO.AppDesigner.WPF.EventHandler;
using DALVIZO.AppDesigner.WPF.Presenters;
using DALVIZO.AppDesigner.WPF.Senders;

namespace DALVIZO.AppDesigner
{
    public class SaveFileFlow
    {
        /// <summary>
        /// A separate instance from the one OpenFileFlow holds, since each flow constructs its own
        /// child.
        /// </summary>
        public PresentAppSettingsFlow PresentAppSettingsFlowInstance { get; private set; }

        /// <summary>
        /// The Save button uses HandleButtonClickEvent, while the two menu items use
        /// HandleMenuItemClickEvent.
        /// </summary>
        private HandleButtonClickEvent _HandleSaveFileEvent2 = null;
        private HandleMenuItemClickEvent _HandleSaveFileEvent1 = null;
        private HandleMenuItemClickEvent _HandleSaveFileAsEvent = null;
        private SaveFileAsWindow _SaveFileAsWindow = null;
        private PresentFileName _PresentFileName = null;
        private PresentSaveButtons _PresentSaveButtons = null;
        private SaveFile _SaveFile = null;
        private SaveFileSuccessfulWindow _SaveFileSuccessfulWindow = null;
        private SendUIControls _SendUIControls = null;

        public Terminator _TerminateAnything = null;

        public SaveFileFlow()
        {
            //  creation section
            PresentAppSettingsFlowInstance = new PresentAppSettingsFlow();
        }

        /// <summary>
        /// Must run before BuildFlows; the child builds its own components last.
        /// </summary>
        public void BuildInstances(AppBuilder appBuilder)
        {
            _HandleSaveFileEvent2 = new HandleButtonClickEvent();
            _HandleSaveFileEvent1 = new HandleMenuItemClickEvent();
            _HandleSaveFileAsEvent = new HandleMenuItemClickEvent();
            _SaveFileAsWindow = new SaveFileAsWindow();
            _PresentFileName = new PresentFileName();
            _PresentSaveButtons = new PresentSaveButtons();
            _SaveFile = new SaveFile();
            _SaveFileSuccessfulWindow = new SaveFileSuccessfulWindow();
            // Taken from appBuilder.SingleInstances. Its SaveFileAsControl, SaveFileMenuControl
            // and SaveFileButtonControl events are the three entry points.
            _SendUIControls = appBuilder.SingleInstances.SendUIControlsInstance;
            _TerminateAnything = new Terminator();

            PresentAppSettingsFlowInstance.BuildInstances(appBuilder);
        }

        public void BuildFlows()
        {
            //  wiring section
            _HandleSaveFileAsEvent.Out += _SaveFileAsWindow.DefaultInputPin;
            _SaveFileAsWindow.DefaultOutputPin += _PresentFileName.DefaultInputPin;
            _PresentFileName.DefaultOutputPin += _PresentSaveButtons.DefaultInputPin;
            _PresentSaveButtons.DefaultOutputPin += _SaveFile.DefaultInputPin;
            // The Save button skips the dialog and file-name steps and saves at once.
            _HandleSaveFileEvent2.Out += _SaveFile.DefaultInputPin;
            _SaveFile.DefaultOutputPin += _SaveFileSuccessfulWindow.DefaultInputPin;
            PresentAppSettingsFlowInstance.DefaultOutputPin += _TerminateAnything.DefaultInputPin;
            // The app settings flow starts only from SaveFileSuccessfulWindow's output.
            _SaveFileSuccessfulWindow.DefaultOutputPin += PresentAppSettingsFlowInstance.DefaultInputPin;
            _SendUIControls.SaveFileAsControl += _HandleSaveFileAsEvent.In;
            _SendUIControls.SaveFileMenuControl += _HandleSaveFileEvent1.In;
            _HandleSaveFileEvent1.Out += _SaveFile.DefaultInputPin;
            _SendUIControls.SaveFileButtonControl += _HandleSaveFileEvent2.In;

            // The child wires itself after this flow has attached to its input and output pins.
            PresentAppSettingsFlowInstance.BuildFlows();
        }

        /// <summary>
        /// Only the child takes the value; none of this flow's own components are configured.
        /// </summary>
        public void Configure(object value)
        {
            PresentAppSettingsFlowInstance.Configure(value);
        }

        public void Initialize(object value)
        {
            PresentAppSettingsFlowInstance.Initialize(value);
        }
    }
}
