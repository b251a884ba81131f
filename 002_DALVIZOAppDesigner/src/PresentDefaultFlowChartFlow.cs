/*
 * DefaultInputPin only forwards to a TaskAsynchronizer, whose output starts
 * FindDefaultFlowMapItem. The result goes through AppFlowMapItemCache into SetItemCache, alongside
 * the instance published by ItemCache. SetItemCache's output passes a Synchronizer<IItem> before
 * reaching PresentRemoveButton. ConvertToTrigger then drops the item, so the three child render
 * flows run on a parameterless trigger. BuildInstances and BuildFlows set up this flow's own
 * components before the children, while Configure and Initialize only pass the value on.
 */
using System;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Interfaces;
using DALVIZO.AppDesigner.Core.Patterns;
using DALVIZO.AppDesigner.WPF.Caches;
using DALVIZO.AppDesigner.WPF.Finders;
using DALVIZO.AppDesigner.WPF.Presenters;
using DALVIZO.AppDesigner.WPF.Setters;

namespace DALVIZO.AppDesigner
{
    /// <summary>
    /// Finds the default flow map item, caches it as the current item, shows the remove button,
    /// then renders the navigation bar, the toolbar buttons and the flow chart.
    /// </summary>
    public class PresentDefaultFlowChartFlow
    {
        /// <summary>
        /// Created in the constructor, so these properties are set before BuildInstances is called.
        /// </summary>
        public RenderFlowChartFlow RenderFlowChartFlowInstance { get; private set; }
        public RenderNavigationBarFlow RenderNavigationBarFlowInstance { get; private set; }
        public RenderToolBarButtons RenderToolBarButtonsInstance { get; private set; }

        private FindDefaultFlowMapItem _FindDefaultFlowMapItem = null;
        private SetItemCache _SetItemCache = null;
        private PresentRemoveButton _PresentRemoveButton = null;
        private ItemCache _ItemCache = null;
        private AppFlowMapItemCache _AppFlowMapItemCache = null;

        public event Action DefaultOutputPin;
        /// <summary>
        /// Every request from DefaultInputPin passes through this asynchronizer before
        /// FindDefaultFlowMapItem runs.
        /// </summary>
        public TaskAsynchronizer _AsynchronizeQueueSingleTask = null;
        /// <summary>
        /// Turns the IItem output of PresentRemoveButton into the parameterless call that
        /// RenderNavigationBarFlow.TriggerIn takes.
        /// </summary>
        public ConvertToTrigger<IItem> _ConvertAnythingToTrigger1 = null;
        /// <summary>
        /// Sits between SetItemCache and PresentRemoveButton and receives the cached IItem.
        /// </summary>
        public Synchronizer<IItem> _SynchronizeAnything = null;

        public PresentDefaultFlowChartFlow()
        {
            RenderFlowChartFlowInstance = new RenderFlowChartFlow();
            RenderNavigationBarFlowInstance = new RenderNavigationBarFlow();
            RenderToolBarButtonsInstance = new RenderToolBarButtons();
        }

        public void BuildInstances(AppBuilder appBuilder)
        {
            _FindDefaultFlowMapItem = new FindDefaultFlowMapItem();
            _SetItemCache = new SetItemCache();
            _PresentRemoveButton = new PresentRemoveButton();
            // Taken from appBuilder.SingleInstances; its InstanceOut feeds
            // SetItemCache.ItemCacheIn in BuildFlows.
            _ItemCache = appBuilder.SingleInstances.ItemCacheInstance;
            _AppFlowMapItemCache = new AppFlowMapItemCache();
            // QueueSingleTask queues a new request while one is running instead of running it at the
            // same time.
            _AsynchronizeQueueSingleTask = new TaskAsynchronizer(TaskLockOptions.QueueSingleTask);
            _ConvertAnythingToTrigger1 = new ConvertToTrigger<IItem>();
            _SynchronizeAnything = new Synchronizer<IItem>();
            RenderFlowChartFlowInstance.BuildInstances(appBuilder);
            RenderNavigationBarFlowInstance.BuildInstances(appBuilder);
            RenderToolBarButtonsInstance.BuildInstances(appBuilder);
        }

        public void BuildFlows()
        {
            _AsynchronizeQueueSingleTask.DefaultOutputPin += _FindDefaultFlowMapItem.DefaultInputPin;
            _FindDefaultFlowMapItem.DefaultOutputPin += _AppFlowMapItemCache.ValueInputPin;
            _ConvertAnythingToTrigger1.DefaultOutputPin += RenderNavigationBarFlowInstance.TriggerIn;
            // The lambda reads DefaultOutputPin each time the chart finishes, so a handler must be
            // attached by then; OpenFileFlow attaches a Terminator. Invoking the event with no
            // handler throws NullReferenceException.
            RenderFlowChartFlowInstance.TriggerOut +=()=> DefaultOutputPin();
            _SetItemCache.Out += _SynchronizeAnything.DefaultInputPin;
            _PresentRemoveButton.Out += _ConvertAnythingToTrigger1.DefaultInputPin;
            // The navigation bar renders before the toolbar buttons, which are off while no flow
            // is charted, and the flow chart; the chart's completion ends this flow.
            RenderNavigationBarFlowInstance.TriggerOut += RenderToolBarButtonsInstance.TriggerIn;
            RenderToolBarButtonsInstance.TriggerOut += RenderFlowChartFlowInstance.TriggerIn;
            _SynchronizeAnything.DefaultOutputPin += _PresentRemoveButton.In;
            // SetItemCache takes two inputs: the cache instance here and the found item on the
            // next line.
            _ItemCache.InstanceOut += _SetItemCache.ItemCacheIn;
            _AppFlowMapItemCache.ValueOutputPin += _SetItemCache.ItemIn;

            // The children wire themselves after this flow has attached to their pins;
            // BuildInstances must have run first.
            RenderFlowChartFlowInstance.BuildFlows();
            RenderNavigationBarFlowInstance.BuildFlows();
            RenderToolBarButtonsInstance.BuildFlows();
        }

        public void Configure(object value)
        {
            RenderFlowChartFlowInstance.Configure(value);
            RenderNavigationBarFlowInstance.Configure(value);
            RenderToolBarButtonsInstance.Configure(value);
        }

        public void Initialize(object value)
        {
            RenderFlowChartFlowInstance.Initialize(value);
            RenderNavigationBarFlowInstance.Initialize(value);
            RenderToolBarButtonsInstance.Initialize(value);
        }

        //  the input pin takes no arguments
        public void DefaultInputPin()
        {
            _AsynchronizeQueueSingleTask.DefaultInputPin();
        }
    }
}
