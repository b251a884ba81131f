/*
 * Wires drag and drop of step map and flow map items into a chain that adds a flow map item,
 * stores it in the item cache and then refreshes the designer in a fixed order. Two sub-flows each
 * take a drop from a handler in appBuilder.SingleInstances, queue it on a TaskAsynchronizer and
 * turn it into an AppFlowMapItem raised through their FlowMapItem event. DragDropItemFlow feeds
 * both into AddFlowMapItem and SetItemCache. It then runs the step map cache update, flow map,
 * step map and flow chart rendering and reselection in turn. After a second task queue come app
 * definition conversion, file content conversion and rendering. BuildInstances must run before
 * BuildFlows.
 */
using System;
using System.Windows;
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Interfaces;
using DALVIZO.AppDesigner.Core.Patterns;
using DALVIZO.AppDesigner.WPF.Adders;
using DALVIZO.AppDesigner.WPF.Caches;
using DALVIZO.AppDesigner.WPF.Converters;
using DALVIZO.AppDesigner.WPF.EventHandler;
using DALVIZO.AppDesigner.WPF.Finders;
using DALVIZO.AppDesigner.WPF.Interfaces;
using DALVIZO.AppDesigner.WPF.Preparers;
using DALVIZO.AppDesigner.WPF.Renderers;
using DALVIZO.AppDesigner.WPF.Setters;

namespace DALVIZO.AppDesigner
{
    #region Flow: DragDropItemFlow
    public class DragDropItemFlow
    {
        #region DragDropItemFlow related Instance Declarations

        public DragDropStepMapItemFlow DragDropStepMapItemFlowInstance { get; private set; }


        public UpdateStepMapItemsCache UpdateStepMapItemsCacheInstance { get; private set; }


        public RenderFlowMapItemsFlow RenderFlowMapItemsFlowInstance { get; private set; }


        public RenderStepMapItemsFlow RenderStepMapItemsFlowInstance { get; private set; }


        public RenderFlowChartFlow RenderFlowChartFlowInstance { get; private set; }


        public ReSelectFlowChartItemFlow ReSelectFlowChartItemFlowInstance { get; private set; }


        public ConvertToAppDefinitionFlow ConvertToAppDefinitionFlowInstance { get; private set; }


        public ConvertToFileContentFlow ConvertToFileContentFlowInstance { get; private set; }


        public RenderFileContentFlow RenderFileContentFlowInstance { get; private set; }


        public DragDropFlowMapItemFlow DragDropFlowMapItemFlowInstance { get; private set; }


        #endregion

        #region DragDropItemFlow relatedData - Source Code Declarations

        /// <summary>
        /// Receives new items on ItemIn and the cache on ItemCacheIn; its Out is where a dropped
        /// item becomes a refresh trigger.
        /// </summary>
        private SetItemCache _SetItemCache = null;
        /// <summary>
        /// Common sink for both drop sub-flows, so step map and flow map drops take the same path
        /// from here on.
        /// </summary>
        private AddFlowMapItem _AddFlowMapItem = null;
        private ItemCache _ItemCache = null;
        /// <summary>
        /// TaskLockOptions.UnlockedTask is passed, so only the wrapper's own queuing, not a lock, orders
        /// the work it starts.
        /// </summary>
        public TaskAsynchronizer _AsynchronizeQueueSingleTask = null;
        /// <summary>
        /// Drops the IItem from SetItemCache.Out and fires UpdateStepMapItemsCache.TriggerIn.
        /// </summary>
        public ConvertToTrigger<IItem> _ConvertAnythingToTrigger1 = null;
        /// <summary>
        /// End of the refresh chain; the trigger from RenderFileContentFlow stops here.
        /// </summary>
        public Terminator _TerminateAnything = null;

        #endregion

        #region DragDropItemFlow class constructor
        /// <summary>
        /// All ten sub-flows are created up front, so BuildInstances, BuildFlows, Configure and
        /// Initialize can forward to them unconditionally.
        /// </summary>
        public DragDropItemFlow()
        {
            #region DragDropItemFlow related Instances

            DragDropStepMapItemFlowInstance = new DragDropStepMapItemFlow();


            UpdateStepMapItemsCacheInstance = new UpdateStepMapItemsCache();


            RenderFlowMapItemsFlowInstance = new RenderFlowMapItemsFlow();


            RenderStepMapItemsFlowInstance = new RenderStepMapItemsFlow();


            RenderFlowChartFlowInstance = new RenderFlowChartFlow();


            ReSelectFlowChartItemFlowInstance = new ReSelectFlowChartItemFlow();


            ConvertToAppDefinitionFlowInstance = new ConvertToAppDefinitionFlow();


            ConvertToFileContentFlowInstance = new ConvertToFileContentFlow();


            RenderFileContentFlowInstance = new RenderFileContentFlow();


            DragDropFlowMapItemFlowInstance = new DragDropFlowMapItemFlow();


            #endregion
        }

        #region DragDropItemFlow relatedData Instance Initializers

        /// <summary>
        /// Must finish before BuildFlows, which subscribes through these fields and through the
        /// sub-flows' members.
        /// </summary>
        public void BuildInstances(AppBuilder appBuilder)
        {
            #region Source Code Instantiations
            _SetItemCache = new SetItemCache();
            _AddFlowMapItem = new AddFlowMapItem();
            _ItemCache = appBuilder.SingleInstances.ItemCacheInstance;
            _AsynchronizeQueueSingleTask = new TaskAsynchronizer(TaskLockOptions.UnlockedTask);
            _ConvertAnythingToTrigger1 = new ConvertToTrigger<IItem>();
            _TerminateAnything = new Terminator();
            #endregion

            #region DragDropItemFlow relatedData Sub Instances Initializers

            DragDropStepMapItemFlowInstance.BuildInstances(appBuilder);
            UpdateStepMapItemsCacheInstance.BuildInstances(appBuilder);
            RenderFlowMapItemsFlowInstance.BuildInstances(appBuilder);
            RenderStepMapItemsFlowInstance.BuildInstances(appBuilder);
            RenderFlowChartFlowInstance.BuildInstances(appBuilder);
            ReSelectFlowChartItemFlowInstance.BuildInstances(appBuilder);
            ConvertToAppDefinitionFlowInstance.BuildInstances(appBuilder);
            ConvertToFileContentFlowInstance.BuildInstances(appBuilder);
            RenderFileContentFlowInstance.BuildInstances(appBuilder);
            DragDropFlowMapItemFlowInstance.BuildInstances(appBuilder);
            #endregion
        }

        #endregion

        #region DragDropItemFlow relatedData - Flow Buildup

        /// <summary>
        /// Trace of one step map drop: HandleStepMapDragDrop, its task queue,
        /// PrepareNewFlowMapItem, the FlowMapItem event, AddFlowMapItem, SetItemCache, the trigger,
        /// and the step map cache update. Then come flow map, step map and flow chart rendering,
        /// reselection, the second task queue, app definition, file content and rendering, and
        /// finally the terminator.
        /// </summary>
        public void BuildFlows()
        {
            #region Build Flow DragDropStepMapItemM2TFlowMapItem
            DragDropStepMapItemFlowInstance.FlowMapItem +=
                _AddFlowMapItem.FlowMapItem;
            #endregion

            #region Build Flow ItemSet
            _SetItemCache.Out +=
                _ConvertAnythingToTrigger1.DefaultInputPin;
            #endregion

            #region Build Flow ConvertAnythingToTrigger1
            _ConvertAnythingToTrigger1.DefaultOutputPin +=
                UpdateStepMapItemsCacheInstance.TriggerIn;
            #endregion

            #region Build Flow UpdateStepMapItemsCacheInstance
            // Each sub-flow's TriggerOut starts the next one's TriggerIn; inserting a step means
            // relinking both neighbours.
            UpdateStepMapItemsCacheInstance.TriggerOut +=
                RenderFlowMapItemsFlowInstance.TriggerIn;
            #endregion

            #region Build Flow RenderFlowMapItemsFlowInstance
            RenderFlowMapItemsFlowInstance.TriggerOut +=
                RenderStepMapItemsFlowInstance.TriggerIn;
            #endregion

            #region Build Flow RenderStepMapItemsFlowInstance
            RenderStepMapItemsFlowInstance.TriggerOut +=
                RenderFlowChartFlowInstance.TriggerIn;
            #endregion

            #region Build Flow RenderFlowChartFlowInstance
            RenderFlowChartFlowInstance.TriggerOut +=
                ReSelectFlowChartItemFlowInstance.TriggerIn;
            #endregion

            #region Build Flow ReSelectFlowChartItemFlowInstance
            // Only the steps after reselection go through _AsynchronizeQueueSingleTask; every link
            // before it is direct.
            ReSelectFlowChartItemFlowInstance.TriggerOut +=
                _AsynchronizeQueueSingleTask.DefaultInputPin;
            #endregion

            #region Build Flow AsynchronizeQueueSingleTask
            _AsynchronizeQueueSingleTask.DefaultOutputPin +=
                ConvertToAppDefinitionFlowInstance.TriggerIn;
            #endregion

            #region Build Flow ConvertToAppDefinitionFlowInstance
            ConvertToAppDefinitionFlowInstance.TriggerOut +=
                ConvertToFileContentFlowInstance.TriggerIn;
            #endregion

            #region Build Flow ConvertToFileContentFlowInstance
            ConvertToFileContentFlowInstance.TriggerOut +=
                RenderFileContentFlowInstance.TriggerIn;
            #endregion

            #region Build Flow RenderFileContentFlowInstance
            RenderFileContentFlowInstance.TriggerOut +=
                _TerminateAnything.DefaultInputPin;
            #endregion

            #region Build Flow DragDropFlowMapItemM2TFlowMapItem
            // Flow map drops join the same AddFlowMapItem as step map drops above.
            DragDropFlowMapItemFlowInstance.FlowMapItem +=
                _AddFlowMapItem.FlowMapItem;
            #endregion

            #region Build Flow AddFlowMapItem
            _AddFlowMapItem.Out +=
                _SetItemCache.ItemIn;
            #endregion

            #region Build Flow ItemCacheInstance
            // SetItemCache gets its cache only through this link.
            _ItemCache.InstanceOut +=
                _SetItemCache.ItemCacheIn;
            #endregion

            // Sub-flows wire their internal links here, after this class has subscribed to their
            // outputs.
            DragDropStepMapItemFlowInstance.BuildFlows();
            UpdateStepMapItemsCacheInstance.BuildFlows();
            RenderFlowMapItemsFlowInstance.BuildFlows();
            RenderStepMapItemsFlowInstance.BuildFlows();
            RenderFlowChartFlowInstance.BuildFlows();
            ReSelectFlowChartItemFlowInstance.BuildFlows();
            ConvertToAppDefinitionFlowInstance.BuildFlows();
            ConvertToFileContentFlowInstance.BuildFlows();
            RenderFileContentFlowInstance.BuildFlows();
            DragDropFlowMapItemFlowInstance.BuildFlows();
        }
        #endregion

        #region DragDropItemFlow relatedData - Value Configurations
        /// <summary>
        /// Forwards the same value to all ten sub-flows in declaration order; this class keeps no
        /// configuration of its own, and Initialize below does the same.
        /// </summary>
        public void Configure(object value)
        {
            DragDropStepMapItemFlowInstance.Configure(value);
            UpdateStepMapItemsCacheInstance.Configure(value);
            RenderFlowMapItemsFlowInstance.Configure(value);
            RenderStepMapItemsFlowInstance.Configure(value);
            RenderFlowChartFlowInstance.Configure(value);
            ReSelectFlowChartItemFlowInstance.Configure(value);
            ConvertToAppDefinitionFlowInstance.Configure(value);
            ConvertToFileContentFlowInstance.Configure(value);
            RenderFileContentFlowInstance.Configure(value);
            DragDropFlowMapItemFlowInstance.Configure(value);
        }
        #endregion

        #region DragDropItemFlow relatedData - Value Initializations
        public void Initialize(object value)
        {
            DragDropStepMapItemFlowInstance.Initialize(value);
            UpdateStepMapItemsCacheInstance.Initialize(value);
            RenderFlowMapItemsFlowInstance.Initialize(value);
            RenderStepMapItemsFlowInstance.Initialize(value);
            RenderFlowChartFlowInstance.Initialize(value);
            ReSelectFlowChartItemFlowInstance.Initialize(value);
            ConvertToAppDefinitionFlowInstance.Initialize(value);
            ConvertToFileContentFlowInstance.Initialize(value);
            RenderFileContentFlowInstance.Initialize(value);
            DragDropFlowMapItemFlowInstance.Initialize(value);
        }
        #endregion

    #endregion
    }
    #endregion

    #region Flow: DragDropStepMapItemFlow
    /// <summary>
    /// Turns a step map drop into a new flow map item: HandleStepMapDragDrop.Out passes an
    /// AppStepMapItem and a Point to the task queue, whose output goes to
    /// PrepareNewFlowMapItem.DropStepMapItem; the prepared AppFlowMapItem leaves through
    /// FlowMapItem.
    /// </summary>
    public class DragDropStepMapItemFlow
    {
        #region DragDropStepMapItemFlow relatedData - Source Code Declarations

        private PrepareNewFlowMapItem _PrepareNewFlowMapItem = null;
        private HandleStepMapDragDrop _HandleStepMapDragDrop = null;
        public TaskAsynchronizer<AppStepMapItem, Point> _AsynchronizeQueueSingleTask = null;

        #endregion

        #region DragDropStepMapItemFlow class constructor
        public DragDropStepMapItemFlow()
        {
            #region DragDropStepMapItemFlow related Instances

            #endregion
        }

        #region DragDropStepMapItemFlow relatedData Instance Initializers

        public void BuildInstances(AppBuilder appBuilder)
        {
            #region Source Code Instantiations
            _PrepareNewFlowMapItem = new PrepareNewFlowMapItem();
            // The drop handler comes from appBuilder.SingleInstances, while PrepareNewFlowMapItem
            // is a fresh object for this flow.
            _HandleStepMapDragDrop = appBuilder.SingleInstances.HandleStepMapDragDropInstance;
            // Moves the drop handling off the drag and drop event into a queued task;
            // TaskLockOptions.UnlockedTask adds no lock of its own.
            _AsynchronizeQueueSingleTask = new TaskAsynchronizer<AppStepMapItem, Point>(TaskLockOptions.UnlockedTask);
            #endregion
        }

        #endregion

        #region DragDropStepMapItemFlow relatedData - Flow Buildup

        public void BuildFlows()
        {
            #region Build Flow AsynchronizeQueueSingleTask
            _AsynchronizeQueueSingleTask.DefaultOutputPin +=
                _PrepareNewFlowMapItem.DropStepMapItem;
            #endregion

            #region Build Flow PrepareNewFlowMapItem
            // The lambda reads FlowMapItem when an item arrives, so subscribers added after
            // BuildFlows are still reached; it invokes without a null check, so a subscriber must
            // exist by the first drop.
            _PrepareNewFlowMapItem.Out +=
                (item) => FlowMapItem(item);
            #endregion

            #region Build Flow StepMapItemM2TDroppedTaskAsync
            _HandleStepMapDragDrop.Out +=
                _AsynchronizeQueueSingleTask.DefaultInputPin;
            #endregion
        }
        #endregion

        #region DragDropStepMapItemFlow relatedData - Value Configurations
        /// <summary>
        /// Raised for each item PrepareNewFlowMapItem emits; DragDropItemFlow subscribes
        /// AddFlowMapItem here.
        /// </summary>
        public event Action<AppFlowMapItem> FlowMapItem;

        public void Configure(object value)
        {
        }
        #endregion

        #region DragDropStepMapItemFlow relatedData - Value Initializations
        public void Initialize(object value)
        {
        }
        #endregion
    #endregion
    }
    #endregion

    #region Flow: DragDropFlowMapItemFlow
    /// <summary>
    /// Same shape as DragDropStepMapItemFlow for drops from HandleFlowMapDragDrop: the queue
    /// carries an AppFlowMapItem and a Point and feeds PrepareNewFlowMapItem.DropFlowMapItem.
    /// </summary>
    public class DragDropFlowMapItemFlow
    {
        #region DragDropFlowMapItemFlow relatedData - Source Code Declarations

        private HandleFlowMapDragDrop _HandleFlowMapDragDrop = null;
        private PrepareNewFlowMapItem _PrepareNewFlowMapItem = null;
        public TaskAsynchronizer<AppFlowMapItem, Point> _AsynchronizeQueueSingleTask = null;

        #endregion

        #region DragDropFlowMapItemFlow class constructor
        public DragDropFlowMapItemFlow()
        {
            #region DragDropFlowMapItemFlow related Instances

            #endregion
        }

        #region DragDropFlowMapItemFlow relatedData Instance Initializers

        public void BuildInstances(AppBuilder appBuilder)
        {
            #region Source Code Instantiations
            _HandleFlowMapDragDrop = appBuilder.SingleInstances.HandleFlowMapDragDropInstance;
            _PrepareNewFlowMapItem = new PrepareNewFlowMapItem();
            // Built with TaskLockOptions.UnlockedTask like the other queues in this file.
            _AsynchronizeQueueSingleTask = new TaskAsynchronizer<AppFlowMapItem, Point>(TaskLockOptions.UnlockedTask);
            #endregion
        }

        #endregion

        #region DragDropFlowMapItemFlow relatedData - Flow Buildup

        public void BuildFlows()
        {
            #region Build Flow FlowMapItemM2TDroppedTaskAsync
            _HandleFlowMapDragDrop.Out +=
                _AsynchronizeQueueSingleTask.DefaultInputPin;
            #endregion

            #region Build Flow AsynchronizeQueueSingleTask
            _AsynchronizeQueueSingleTask.DefaultOutputPin +=
                _PrepareNewFlowMapItem.DropFlowMapItem;
            #endregion

            #region Build Flow PrepareNewFlowMapItem
            // Same late-reading lambda as in the step map flow, with the same need for a
            // subscriber before the first drop.
            _PrepareNewFlowMapItem.Out +=
                (item) => FlowMapItem(item);
            #endregion
        }
        #endregion

        #region DragDropFlowMapItemFlow relatedData - Value Configurations
        /// <summary>
        /// Subscribed by DragDropItemFlow to the same AddFlowMapItem used for step map drops.
        /// </summary>
        public event Action<AppFlowMapItem> FlowMapItem;

        public void Configure(object value)
        {
        }
        #endregion

        #region DragDropFlowMapItemFlow relatedData - Value Initializations
        public void Initialize(object value)
        {
        }
        #endregion
    #endregion
    }
    #endregion
}
