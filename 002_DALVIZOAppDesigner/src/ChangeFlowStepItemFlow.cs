/*
 * Groups the five flow-step editing flows into one unit that is built, wired, configured and
 * initialized together: one adds items, two edit flow-map and step-map items, and two remove them.
 * Each lifecycle method fans out to the five children in the same fixed order. Every child's
 * completion is forwarded as this unit's single TriggerOut, so a listener cannot tell which child
 * finished. BuildInstances must come before BuildFlows, because the children's stages only exist
 * after it.
 */
namespace DALVIZO.AppDesigner {

    public class ChangeFlowStepItemFlow {
        #region constructors and destructors
        /// <summary>
        /// All children exist from construction on, so the get-only properties can be read and the
        /// lifecycle calls forwarded without null checks.
        /// </summary>
        public ChangeFlowStepItemFlow()
        {
            AddNewFlowStepItemFlowInstance = new AddNewFlowStepItemFlow();
            EditFlowStepFlowMapItemFlowInstance = new EditFlowStepFlowMapItemFlow();
            EditFlowStepStepMapItemFlowInstance = new EditFlowStepStepMapItemFlow();
            RemoveFlowStepFlowMapItemFlowInstance = new RemoveFlowStepFlowMapItemFlow();
            RemoveFlowStepStepMapItemFlowInstance = new RemoveFlowStepStepMapItemFlow();
        }
        #endregion

        #region public methods
        public void BuildInstances(AppBuilder appBuilder) {
            AddNewFlowStepItemFlowInstance.BuildInstances(appBuilder);
            EditFlowStepFlowMapItemFlowInstance.BuildInstances(appBuilder);
            EditFlowStepStepMapItemFlowInstance.BuildInstances(appBuilder);
            RemoveFlowStepFlowMapItemFlowInstance.BuildInstances(appBuilder);
            RemoveFlowStepStepMapItemFlowInstance.BuildInstances(appBuilder);
        }

        public void BuildFlows() {
            // The forwarding handlers are attached before the children wire themselves. Each
            // lambda reads TriggerOut only when it fires, so subscribers added to this unit later
            // are still reached.
            AddNewFlowStepItemFlowInstance.TriggerOut += () => this.TriggerOut();
            EditFlowStepFlowMapItemFlowInstance.TriggerOut += () => this.TriggerOut();
            EditFlowStepStepMapItemFlowInstance.TriggerOut += () => this.TriggerOut();
            RemoveFlowStepFlowMapItemFlowInstance.TriggerOut += () => this.TriggerOut();
            RemoveFlowStepStepMapItemFlowInstance.TriggerOut += () => this.TriggerOut();
            AddNewFlowStepItemFlowInstance.BuildFlows();
            EditFlowStepFlowMapItemFlowInstance.BuildFlows();
            EditFlowStepStepMapItemFlowInstance.BuildFlows();
            RemoveFlowStepFlowMapItemFlowInstance.BuildFlows();
            RemoveFlowStepStepMapItemFlowInstance.BuildFlows();
        }

        /// <summary>
        /// The same value object goes to every child, so it must carry whatever each of them reads
        /// from it.
        /// </summary>
        public void Configure(object value) {
            AddNewFlowStepItemFlowInstance.Configure(value);
            EditFlowStepFlowMapItemFlowInstance.Configure(value);
            EditFlowStepStepMapItemFlowInstance.Configure(value);
            RemoveFlowStepFlowMapItemFlowInstance.Configure(value);
            RemoveFlowStepStepMapItemFlowInstance.Configure(value);
        }

        /// <summary>
        /// Called after Configure, in the same child order; children that ignore the value still
        /// receive it.
        /// </summary>
        public void Initialize(object value) {
            AddNewFlowStepItemFlowInstance.Initialize(value);
            EditFlowStepFlowMapItemFlowInstance.Initialize(value);
            EditFlowStepStepMapItemFlowInstance.Initialize(value);
            RemoveFlowStepFlowMapItemFlowInstance.Initialize(value);
            RemoveFlowStepStepMapItemFlowInstance.Initialize(value);
        }

        public event System.Action TriggerOut;
        #endregion

        #region properties
        public AddNewFlowStepItemFlow AddNewFlowStepItemFlowInstance { get; private set; }
        public EditFlowStepFlowMapItemFlow EditFlowStepFlowMapItemFlowInstance { get; private set; }
        public EditFlowStepStepMapItemFlow EditFlowStepStepMapItemFlowInstance { get; private set; }
        public RemoveFlowStepFlowMapItemFlow RemoveFlowStepFlowMapItemFlowInstance { get; private set; }
        public RemoveFlowStepStepMapItemFlow RemoveFlowStepStepMapItemFlowInstance { get; private set; }
        #endregion
    }
}
