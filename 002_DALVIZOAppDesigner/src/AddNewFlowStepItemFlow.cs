/*
 * Turns a click on the shared "add new flow step" control into a new flow map item. The click is
 * cached and prepared as a new item. The item then passes through the value-editing sub-flow, is
 * split, queued and added, and is finally reduced to a trigger that runs the selected-item
 * clearing sub-flow before TriggerOut is raised. BuildInstances creates every stage and must run
 * before BuildFlows, which subscribes to those stages' events and then wires the two sub-flows.
 * Configure and Initialize only forward their value to the two sub-flows.
 */
namespace DALVIZO.AppDesigner {
    using DALVIZO.AppDesigner.Contracts.DataTypes;
    using DALVIZO.AppDesigner.Core.Patterns;
    using DALVIZO.AppDesigner.WPF.Adders;
    using DALVIZO.AppDesigner.WPF.EventHandler;
    using DALVIZO.AppDesigner.WPF.Preparers;
    using DALVIZO.AppDesigner.WPF.Senders;
    using DALVIZO.AppDesigner.WPF.Splitters;
    using System.Windows.Controls.Ribbon;

    public class AddNewFlowStepItemFlow {
        #region constructors and destructors
        /// <summary>
        /// The sub-flows are made here rather than in BuildInstances, so their properties are never
        /// null and BuildInstances can call into them at once.
        /// </summary>
        public AddNewFlowStepItemFlow()
        {
            EditFlowMapItemValuesFlowInstance = new EditFlowMapItemValuesFlow();
            ClearSelectedSingleItemCacheInstance = new ClearSelectedSingleItemCache();
        }
        #endregion

        #region public methods
        public void BuildInstances(AppBuilder appBuilder) {
            _AppFlowMapItemCache1 = new AppFlowMapItemCache();
            _AppFlowMapItemCache2 = new AppFlowMapItemCache();
            // Taken from the builder's shared instances, so its AddNewFlowStepControl event is
            // shared too, and each BuildFlows call adds one more handler to it.
            _SendUIControls = appBuilder.SingleInstances.SendUIControlsInstance;
            _HandleButtonClickEvent = new HandleButtonClickEvent();
            _PrepareNewFlowMapItem = new PrepareNewFlowMapItem();
            _SplitTwoFlowMapItems = new SplitTwoFlowMapItems();
            _AddFlowMapItem = new AddFlowMapItem();
            // QueueSingleTask lets only one add run at a time, with further requests queued
            // rather than run together.
            _AsynchronizeQueueSingleTask = new TaskAsynchronizer<AppFlowMapItem>(TaskLockOptions.QueueSingleTask);
            _ConvertAnythingToTrigger1 = new ConvertToTrigger<AppFlowMapItem>();
            _TerminateAnything = new Terminator<AppFlowMapItem>();
            EditFlowMapItemValuesFlowInstance.BuildInstances(appBuilder);
            ClearSelectedSingleItemCacheInstance.BuildInstances(appBuilder);
        }

        public void BuildFlows() {
            _SendUIControls.AddNewFlowStepControl += _HandleButtonClickEvent.In;
            _HandleButtonClickEvent.Out += _AppFlowMapItemCache1.SendValueInputPin;
            _AppFlowMapItemCache1.ValueOutputPin += _PrepareNewFlowMapItem.NewFlowStepItem;
            _PrepareNewFlowMapItem.Out += EditFlowMapItemValuesFlowInstance.DefaultInputPin;
            EditFlowMapItemValuesFlowInstance.DefaultOutputPin += _SplitTwoFlowMapItems.InputPin;
            // The first splitter output ends here and is not used further; only the second output
            // goes on to the queued add.
            _SplitTwoFlowMapItems.OutputPin1 += _TerminateAnything.DefaultInputPin;
            _SplitTwoFlowMapItems.OutputPin2 += _AsynchronizeQueueSingleTask.DefaultInputPin;
            _AsynchronizeQueueSingleTask.DefaultOutputPin += _AddFlowMapItem.NewFlowStepItem;
            _AddFlowMapItem.Out += _AppFlowMapItemCache2.ValueInputPin;
            // The added item is not passed on; the converter keeps only the signal that an add
            // finished and uses it to start the clearing sub-flow.
            _AppFlowMapItemCache2.ValueOutputPin += _ConvertAnythingToTrigger1.DefaultInputPin;
            _ConvertAnythingToTrigger1.DefaultOutputPin += ClearSelectedSingleItemCacheInstance.TriggerIn;
            // TriggerOut is invoked directly, so it needs at least one subscriber by the time an
            // add completes, or the null event throws.
            ClearSelectedSingleItemCacheInstance.TriggerOut += () => this.TriggerOut();
            // The sub-flows wire their own stages after this flow has attached to them; BuildFlows
            // should run once only, as every repeat duplicates each handler.
            EditFlowMapItemValuesFlowInstance.BuildFlows();
            ClearSelectedSingleItemCacheInstance.BuildFlows();
        }

        public void Configure(object value) {
            EditFlowMapItemValuesFlowInstance.Configure(value);
            ClearSelectedSingleItemCacheInstance.Configure(value);
        }

        public void Initialize(object value) {
            EditFlowMapItemValuesFlowInstance.Initialize(value);
            ClearSelectedSingleItemCacheInstance.Initialize(value);
        }

        public event System.Action TriggerOut;
        #endregion

        #region properties
        public EditFlowMapItemValuesFlow EditFlowMapItemValuesFlowInstance { get; private set; }
        public ClearSelectedSingleItemCache ClearSelectedSingleItemCacheInstance { get; private set; }
        private AppFlowMapItemCache _AppFlowMapItemCache1 = null;
        private AppFlowMapItemCache _AppFlowMapItemCache2 = null;
        private SendUIControls _SendUIControls = null;
        private HandleButtonClickEvent _HandleButtonClickEvent = null;
        private PrepareNewFlowMapItem _PrepareNewFlowMapItem = null;
        private SplitTwoFlowMapItems _SplitTwoFlowMapItems = null;
        private AddFlowMapItem _AddFlowMapItem = null;
        public TaskAsynchronizer<AppFlowMapItem> _AsynchronizeQueueSingleTask = null;
        public ConvertToTrigger<AppFlowMapItem> _ConvertAnythingToTrigger1 = null;
        public Terminator<AppFlowMapItem> _TerminateAnything = null;
        #endregion
    }
}
