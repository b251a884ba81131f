/*
 * Produces the app definition file content in one linear pipeline. TriggerIn starts a new content,
 * which passes in turn through the app settings, global step definition and flow definition
 * converters. The result is then set as the file content, and TriggerOut is raised. Each stage
 * hands its output to the next stage's input pin, so the stages always run in the wired order,
 * whatever order the subscriptions are made in.
 */
namespace DALVIZO.AppDesigner {
    using DALVIZO.AppDesigner.Persistance.Steps;
    using DALVIZO.AppDesigner.WPF.Presenters;
    using DALVIZO.AppDesigner.WPF.Steps;


    public class ConvertToFileContentFlow {
        #region constructors and destructors
        public ConvertToFileContentFlow()
        {}
        #endregion

        #region public methods
        public void BuildInstances(AppBuilder appBuilder) {
            _PrepareNewFileContent = new PrepareNewFileContent();
            _ConvertAppSettingsToFileContent = new ConvertAppSettingsToFileContent();
            _ConvertGlobalStepDefintionsToFileContent = new ConvertGlobalStepDefintionsToFileContent();
            _ConvertFlowDefinitionsToFileContent = new ConvertFlowDefinitionsToFileContent();
            _SetAppDefinitionFileContent = new SetAppDefinitionFileContent();
        }

        public void BuildFlows() {
            // Each stage is reached only through the previous stage's output event, so changing
            // which pin feeds which changes the run order, while reordering these lines does not.
            _PrepareNewFileContent.Out += _ConvertAppSettingsToFileContent.DefaultInputPin;
            _ConvertAppSettingsToFileContent.DefaultOutputPin += _ConvertGlobalStepDefintionsToFileContent.DefaultInputPin;
            _ConvertGlobalStepDefintionsToFileContent.DefaultOutputPin += _ConvertFlowDefinitionsToFileContent.DefaultInputPin;
            _ConvertFlowDefinitionsToFileContent.DefaultOutputPin += _SetAppDefinitionFileContent.ListOfStringInputPin;
            _SetAppDefinitionFileContent.DefaultOutputPin += () => this.TriggerOut();
        }

        public void Configure(object value) {}

        public void Initialize(object value) {}

        /// <summary>
        /// Requires BuildInstances and BuildFlows first; without BuildFlows the new content is
        /// prepared but reaches no converter, and TriggerOut never fires.
        /// </summary>
        public void TriggerIn() {
            _PrepareNewFileContent.In();
        }

        public event System.Action TriggerOut;
        #endregion

        #region properties
        private PrepareNewFileContent _PrepareNewFileContent = null;
        private ConvertAppSettingsToFileContent _ConvertAppSettingsToFileContent = null;
        private ConvertGlobalStepDefintionsToFileContent _ConvertGlobalStepDefintionsToFileContent = null;
        private ConvertFlowDefinitionsToFileContent _ConvertFlowDefinitionsToFileContent = null;
        private SetAppDefinitionFileContent _SetAppDefinitionFileContent = null;
        #endregion
    }
}
