/*
 * Shows the current file content and then refreshes the undo and redo buttons. TriggerIn fires the
 * synchronizer, whose output drives the content presenter. The content presenter's output drives
 * the button presenter, which raises TriggerOut. BuildInstances must run before Configure and
 * BuildFlows, because both use the presenters it creates.
 */
namespace DALVIZO.AppDesigner {
    using DALVIZO.AppDesigner.Core.Patterns;
    using DALVIZO.AppDesigner.WPF.Presenters;


    public class RenderFileContentFlow {
        #region constructors and destructors
        public RenderFileContentFlow()
        {}
        #endregion

        #region public methods
        public void BuildInstances(AppBuilder appBuilder) {
            _PresentFileContent = new PresentFileContent();
            _PresentUndoRedoButtons = new PresentUndoRedoButtons();
            _SynchronizeAnything = new Synchronizer();
        }

        public void BuildFlows() {
            _SynchronizeAnything.DefaultOutputPin += _PresentFileContent.DefaultInputPin;
            _PresentFileContent.DefaultOutputPin += _PresentUndoRedoButtons.DefaultInputPin;
            _PresentUndoRedoButtons.DefaultOutputPin += () => this.TriggerOut();
        }

        /// <summary>
        /// Only the content presenter takes configuration, and it exists only after BuildInstances,
        /// so the call order matters.
        /// </summary>
        public void Configure(object value) {
            _PresentFileContent.Configure(value);
        }

        public void Initialize(object value) {}

        /// <summary>
        /// Nothing is presented unless BuildFlows has connected the synchronizer's output to the
        /// content presenter.
        /// </summary>
        public void TriggerIn() {
            _SynchronizeAnything.DefaultInputPin();
        }

        public event System.Action TriggerOut;
        #endregion

        #region properties
        private PresentFileContent _PresentFileContent = null;
        private PresentUndoRedoButtons _PresentUndoRedoButtons = null;
        public Synchronizer _SynchronizeAnything = null;
        #endregion
    }
}
