/*
 * Groups the add, remove and edit flow remark flows and passes each lifecycle call on to all
 * three, in add, remove, edit order. The TriggerOut of any child raises this class's single
 * TriggerOut, so a listener cannot tell which of the three operations finished.
 */
namespace DALVIZO.AppDesigner
{
    public class ChangeFlowRemarkItemFlow
    {
        public AddNewFlowRemarkItemFlow AddNewFlowRemarkItemFlowInstance { get; private set; }
        public RemoveFlowRemarkItemFlow RemoveFlowRemarkItemFlowInstance { get; private set; }
        public EditFlowRemarkItemFlow EditFlowRemarkItemFlowInstance { get; private set; }

        public event System.Action TriggerOut;

        /// <summary>
        /// The children are created in the constructor, so the three properties are non-null even
        /// before BuildInstances runs.
        /// </summary>
        public ChangeFlowRemarkItemFlow()
        {
            AddNewFlowRemarkItemFlowInstance = new AddNewFlowRemarkItemFlow();
            RemoveFlowRemarkItemFlowInstance = new RemoveFlowRemarkItemFlow();
            EditFlowRemarkItemFlowInstance = new EditFlowRemarkItemFlow();
        }

        public void BuildInstances(AppBuilder appBuilder)
        {
            AddNewFlowRemarkItemFlowInstance.BuildInstances(appBuilder);
            RemoveFlowRemarkItemFlowInstance.BuildInstances(appBuilder);
            EditFlowRemarkItemFlowInstance.BuildInstances(appBuilder);
        }

        public void BuildFlows()
        {
            // Each child's TriggerOut is forwarded before that child builds its flows. This
            // class's own TriggerOut is then invoked without a check, so it needs a subscriber
            // before any child completes an operation.
            AddNewFlowRemarkItemFlowInstance.TriggerOut += () => TriggerOut();
            RemoveFlowRemarkItemFlowInstance.TriggerOut += () => TriggerOut();
            EditFlowRemarkItemFlowInstance.TriggerOut += () => TriggerOut();
            AddNewFlowRemarkItemFlowInstance.BuildFlows();
            RemoveFlowRemarkItemFlowInstance.BuildFlows();
            EditFlowRemarkItemFlowInstance.BuildFlows();
        }

        public void Configure(object value)
        {
            AddNewFlowRemarkItemFlowInstance.Configure(value);
            RemoveFlowRemarkItemFlowInstance.Configure(value);
            EditFlowRemarkItemFlowInstance.Configure(value);
        }

        public void Initialize(object value)
        {
            AddNewFlowRemarkItemFlowInstance.Initialize(value);
            RemoveFlowRemarkItemFlowInstance.Initialize(value);
            EditFlowRemarkItemFlowInstance.Initialize(value);
        }
    }
}
