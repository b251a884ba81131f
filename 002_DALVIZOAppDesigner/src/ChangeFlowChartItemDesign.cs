/*
 * Wires design-change, move and resize notifications from flow chart items into chains of small
 * components joined by pins. ChangeFlowChartItemDesign turns a DesignChangedEvent from any of five
 * item types into a trigger. It then finds items using the item cache, runs each value through a
 * per-item chain that sets design properties and updates item designs, gathers the results and
 * raises TriggerOut. It owns MovingFlowChartItemsFlow and ResizingFlowChartItemFlow and forwards
 * BuildInstances, BuildFlows, Configure and Initialize to them. In each class
 * BuildInstances(appBuilder) must run before BuildFlows, because BuildFlows subscribes through
 * fields that stay null until then.
 */
using System;
using System.Collections.Generic;
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.Core.Patterns;
using DALVIZO.AppDesigner.WPF.Caches;
using DALVIZO.AppDesigner.WPF.ConvertTypes;
using DALVIZO.AppDesigner.WPF.Finders;
using DALVIZO.AppDesigner.WPF.FlowChartItems;
using DALVIZO.AppDesigner.WPF.Interfaces;
using DALVIZO.AppDesigner.WPF.Joiners;
using DALVIZO.AppDesigner.WPF.Setters;
using DALVIZO.AppDesigner.WPF.Splitters;
using DALVIZO.AppDesigner.WPF.Updaters;

namespace DALVIZO.AppDesigner
{
    #region Flow: ChangeFlowChartItemDesign
    public class ChangeFlowChartItemDesign
    {
        #region ChangeFlowChartItemDesign related Instance Declarations

        public MovingFlowChartItemsFlow MovingFlowChartItemsFlowInstance { get; private set; }


        public ResizingFlowChartItemFlow ResizingFlowChartItemFlowInstance { get; private set; }


        #endregion

        #region ChangeFlowChartItemDesign relatedData - Source Code Declarations

        /// <summary>
        /// Every field stays null until BuildInstances runs; the item types and the cache are taken
        /// from appBuilder.SingleInstances, while the pipeline stages are constructed fresh for
        /// this flow.
        /// </summary>
        private FlowChartFlowRemarkItem _FlowChartFlowRemarkItem = null;
        private FindSelectedFlowChartItems _FindSelectedFlowChartItems = null;
        private ConvertFlowChartItemsToStream _ConvertFlowChartItemsToStream = null;
        private SetFlowChartItemDesignProperties _SetFlowChartItemDesignProperties = null;
        private ConvertToItem _ConvertToItem = null;
        private UpdateItemDesigns _UpdateItemDesigns = null;
        private ConvertStreamToItems _ConvertStreamToItems = null;
        private FlowChartFlowPinItem _FlowChartFlowPinItem = null;
        private FlowChartStepItem _FlowChartStepItem = null;
        private FlowChartStepPinItem _FlowChartStepPinItem = null;
        private FlowChartWireItem _FlowChartWireItem = null;
        private ItemCache _ItemCache = null;
        /// <summary>
        /// Takes the gathered IItem sequence from ConvertStreamToItems; its DefaultOutputPin
        /// accepts a parameterless Action, so the sequence itself is not passed on to TriggerOut.
        /// </summary>
        public ConvertToTrigger<IEnumerable<Contracts.Interfaces.IItem>> _ConvertAnythingToTrigger1 = null;
        /// <summary>
        /// Common sink for all five DesignChangedEvent subscriptions; it drops the changed item and
        /// fires FindSelectedFlowChartItems.TriggerIn, so the finder works from the cache it got
        /// through ItemCacheIn, not from the item that raised the event.
        /// </summary>
        public ConvertToTrigger<IFlowChartItem> _ConvertAnythingToTrigger2 = null;

        #endregion

        #region ChangeFlowChartItemDesign class constructor
        public ChangeFlowChartItemDesign()
        {
            #region ChangeFlowChartItemDesign related Instances

            // Both sub-flows are created here, so every later setup method can forward to them
            // without a null check.
            MovingFlowChartItemsFlowInstance = new MovingFlowChartItemsFlow();


            ResizingFlowChartItemFlowInstance = new ResizingFlowChartItemFlow();


            #endregion
        }

        #region ChangeFlowChartItemDesign relatedData Instance Initializers

        /// <summary>
        /// Must run before BuildFlows; it fills this flow's fields and then lets each sub-flow fill
        /// its own from the same appBuilder.
        /// </summary>
        public void BuildInstances(AppBuilder appBuilder)
        {
            #region Source Code Instantiations
            _FlowChartFlowRemarkItem = appBuilder.SingleInstances.FlowChartFlowRemarkItemInstance;
            _FindSelectedFlowChartItems = new FindSelectedFlowChartItems();
            _ConvertFlowChartItemsToStream = new ConvertFlowChartItemsToStream();
            _SetFlowChartItemDesignProperties = new SetFlowChartItemDesignProperties();
            _ConvertToItem = new ConvertToItem();
            _UpdateItemDesigns = new UpdateItemDesigns();
            _ConvertStreamToItems = new ConvertStreamToItems();
            _FlowChartFlowPinItem = appBuilder.SingleInstances.FlowChartFlowPinItemInstance;
            _FlowChartStepItem = appBuilder.SingleInstances.FlowChartStepItemInstance;
            _FlowChartStepPinItem = appBuilder.SingleInstances.FlowChartStepPinItemInstance;
            _FlowChartWireItem = appBuilder.SingleInstances.FlowChartWireItemInstance;
            _ItemCache = appBuilder.SingleInstances.ItemCacheInstance;
            _ConvertAnythingToTrigger1 = new ConvertToTrigger<IEnumerable<Contracts.Interfaces.IItem>>();
            _ConvertAnythingToTrigger2 = new ConvertToTrigger<IFlowChartItem>();
            #endregion

            #region ChangeFlowChartItemDesign relatedData Sub Instances Initializers

            MovingFlowChartItemsFlowInstance.BuildInstances(appBuilder);
            ResizingFlowChartItemFlowInstance.BuildInstances(appBuilder);
            #endregion
        }

        #endregion

        #region ChangeFlowChartItemDesign relatedData - Flow Buildup

        /// <summary>
        /// Links are made with +=, so calling this twice would subscribe every handler twice and
        /// run each chain twice per event.
        /// </summary>
        public void BuildFlows()
        {
            #region Build Flow FlowChartFlowRemarkItemDesigned
            // DesignChangedEvent is reached through the type name, so this subscribes to the
            // type's static event; the same pattern repeats below for the flow pin, step, step pin
            // and wire item types.
            FlowChartFlowRemarkItem.DesignChangedEvent +=
                _ConvertAnythingToTrigger2.DefaultInputPin;
            #endregion

            #region Build Flow FindSelectedFlowChartItems
            // The finder's output is split by ConvertFlowChartItemsToStream into separate values
            // on ValueOutputPin and a final signal on EndOfStreamOutputPin.
            _FindSelectedFlowChartItems.Out +=
                _ConvertFlowChartItemsToStream.DefaultInputPin;
            #endregion

            #region Build Flow ConvertFlowChartItemsToStream
            // Each streamed value passes SetFlowChartItemDesignProperties, then ConvertToItem,
            // then UpdateItemDesigns, before reaching ConvertStreamToItems.ValueInputPin.
            _ConvertFlowChartItemsToStream.ValueOutputPin +=
                _SetFlowChartItemDesignProperties.In;
            #endregion

            #region Build Flow SetFlowChartItemDesignProperties
            _SetFlowChartItemDesignProperties.Out +=
                _ConvertToItem.FlowChartItem;
            #endregion

            #region Build Flow ConvertToItem
            _ConvertToItem.Out +=
                _UpdateItemDesigns.Item;
            #endregion

            #region Build Flow UpdateItemDesigns
            _UpdateItemDesigns.Out +=
                _ConvertStreamToItems.ValueInputPin;
            #endregion

            #region Build Flow ConvertFlowChartItemsToStream
            // The end-of-stream signal skips the per-value chain and goes directly to
            // ConvertStreamToItems; it is the only link between the two converters that carries no
            // item.
            _ConvertFlowChartItemsToStream.EndOfStreamOutputPin +=
                _ConvertStreamToItems.EndOfStreamInputPin;
            #endregion

            #region Build Flow ConvertStreamToItems
            _ConvertStreamToItems.DefaultOutputPin +=
                _ConvertAnythingToTrigger1.DefaultInputPin;
            #endregion

            #region Build Flow ConvertAnythingToTrigger1
            // The lambda reads TriggerOut when it runs, not when it is subscribed, so handlers
            // added after BuildFlows are still reached; Invoke is called without a null check, so
            // TriggerOut needs a subscriber before any design change gets this far.
            _ConvertAnythingToTrigger1.DefaultOutputPin +=
                new Action(() => TriggerOut.Invoke());
            #endregion

            #region Build Flow FlowChartFlowPinItemDesigned
            FlowChartFlowPinItem.DesignChangedEvent +=
                _ConvertAnythingToTrigger2.DefaultInputPin;
            #endregion

            #region Build Flow FlowChartStepItemDesigned
            FlowChartStepItem.DesignChangedEvent +=
                _ConvertAnythingToTrigger2.DefaultInputPin;
            #endregion

            #region Build Flow FlowChartStepPinItemDesigned
            FlowChartStepPinItem.DesignChangedEvent +=
                _ConvertAnythingToTrigger2.DefaultInputPin;
            #endregion

            #region Build Flow FlowChartWireItemDesigned
            FlowChartWireItem.DesignChangedEvent +=
                _ConvertAnythingToTrigger2.DefaultInputPin;
            #endregion

            #region Build Flow ItemCacheInstance
            // FindSelectedFlowChartItems receives the cache only through this link.
            _ItemCache.InstanceOut +=
                _FindSelectedFlowChartItems.ItemCacheIn;
            #endregion

            #region Build Flow ConvertAnythingToTrigger2
            _ConvertAnythingToTrigger2.DefaultOutputPin +=
                _FindSelectedFlowChartItems.TriggerIn;
            #endregion

            // The sub-flows wire their own move and resize chains; none of the links above
            // connects to them.
            MovingFlowChartItemsFlowInstance.BuildFlows();
            ResizingFlowChartItemFlowInstance.BuildFlows();
        }
        #endregion

        #region ChangeFlowChartItemDesign relatedData - Value Configurations
        /// <summary>
        /// Raised when the gathered items reach _ConvertAnythingToTrigger1 at the end of the
        /// design-change chain.
        /// </summary>
        public event Action TriggerOut;

        /// <summary>
        /// Passes the same value to both sub-flows, whose Configure bodies are empty; this class
        /// keeps nothing from it.
        /// </summary>
        public void Configure(object value)
        {
            MovingFlowChartItemsFlowInstance.Configure(value);
            ResizingFlowChartItemFlowInstance.Configure(value);
        }
        #endregion

        #region ChangeFlowChartItemDesign relatedData - Value Initializations
        /// <summary>
        /// Forwarded like Configure; both sub-flow Initialize bodies are empty.
        /// </summary>
        public void Initialize(object value)
        {
            MovingFlowChartItemsFlowInstance.Initialize(value);
            ResizingFlowChartItemFlowInstance.Initialize(value);
        }
        #endregion
    #endregion
    }
    #endregion

    #region Flow: MovingFlowChartItemsFlow
    /// <summary>
    /// Handles MovingEvent from four item types: flow remark, step, flow pin and step pin, with no
    /// move link for the wire type. The event payload is split, the selected views are updated from
    /// one half, that result is joined with the other half, split again and sent to the
    /// dependent-view update. Both remaining outputs end in one Terminator.
    /// </summary>
    public class MovingFlowChartItemsFlow
    {
        #region MovingFlowChartItemsFlow relatedData - Source Code Declarations

        /// <summary>
        /// First splitter, fed by every MovingEvent; OutputPin1 goes to
        /// JoinFlowChartItemPoint.InputPin1, OutputPin2 to
        /// UpdateSelectedFlowChartItemViews.RelativePointIn.
        /// </summary>
        private SplitFlowChartItemPoint _SplitFlowChartItemPoint1 = null;
        private FlowChartFlowRemarkItem _FlowChartFlowRemarkItem = null;
        private UpdateSelectedFlowChartItemViews _UpdateSelectedFlowChartItemViews = null;
        private FlowChartStepItem _FlowChartStepItem = null;
        private FlowChartFlowPinItem _FlowChartFlowPinItem = null;
        /// <summary>
        /// Second splitter, fed by the join; OutputPin1 goes to UpdateDependentFlowChartItemViews
        /// and OutputPin2, typed Point by the converter it feeds, ends in the terminator.
        /// </summary>
        private SplitFlowChartItemPoint _SplitFlowChartItemPoint = null;
        private FlowChartStepPinItem _FlowChartStepPinItem = null;
        private UpdateDependentFlowChartItemViews _UpdateDependentFlowChartItemViews = null;
        private ItemCache _ItemCache = null;
        private JoinFlowChartItemPoint _JoinFlowChartItemPoint = null;
        /// <summary>
        /// Reduces the second splitter's Point output to a trigger, which then ends in
        /// _TerminateAnything.
        /// </summary>
        public ConvertToTrigger<System.Windows.Point> _ConvertAnythingToTrigger1 = null;
        public ConvertToTrigger<IFlowChartItem> _ConvertAnythingToTrigger2 = null;
        /// <summary>
        /// Non-generic Terminator taking the parameterless output of both trigger converters, so
        /// nothing leaves the move chain.
        /// </summary>
        public Terminator _TerminateAnything = null;

        #endregion

        #region MovingFlowChartItemsFlow class constructor
        public MovingFlowChartItemsFlow()
        {
            #region MovingFlowChartItemsFlow related Instances

            #endregion
        }

        #region MovingFlowChartItemsFlow relatedData Instance Initializers

        public void BuildInstances(AppBuilder appBuilder)
        {
            #region Source Code Instantiations
            _SplitFlowChartItemPoint1 = new SplitFlowChartItemPoint();
            _FlowChartFlowRemarkItem = appBuilder.SingleInstances.FlowChartFlowRemarkItemInstance;
            _UpdateSelectedFlowChartItemViews = new UpdateSelectedFlowChartItemViews();
            _FlowChartStepItem = appBuilder.SingleInstances.FlowChartStepItemInstance;
            _FlowChartFlowPinItem = appBuilder.SingleInstances.FlowChartFlowPinItemInstance;
            _SplitFlowChartItemPoint = new SplitFlowChartItemPoint();
            _FlowChartStepPinItem = appBuilder.SingleInstances.FlowChartStepPinItemInstance;
            _UpdateDependentFlowChartItemViews = new UpdateDependentFlowChartItemViews();
            _ItemCache = appBuilder.SingleInstances.ItemCacheInstance;
            _JoinFlowChartItemPoint = new JoinFlowChartItemPoint();
            _ConvertAnythingToTrigger1 = new ConvertToTrigger<System.Windows.Point>();
            _ConvertAnythingToTrigger2 = new ConvertToTrigger<IFlowChartItem>();
            _TerminateAnything = new Terminator();
            #endregion
        }

        #endregion

        #region MovingFlowChartItemsFlow relatedData - Flow Buildup

        /// <summary>
        /// Trace of one move: a step item raises MovingEvent into the first splitter. Its
        /// OutputPin2 updates the selected views and that result enters InputPin2 of the join,
        /// while OutputPin1 enters InputPin1. The join's output is split again, its first part
        /// updates dependent views, and both ends are terminated.
        /// </summary>
        public void BuildFlows()
        {
            #region Build Flow FlowChartFlowRemarkItemMoved
            FlowChartFlowRemarkItem.MovingEvent += _SplitFlowChartItemPoint1.InputPin;
            #endregion

            #region Build Flow UpdateSelectedFlowChartItemViews
            _UpdateSelectedFlowChartItemViews.Out += _JoinFlowChartItemPoint.InputPin2;
            #endregion

            #region Build Flow FlowChartStepItemMoved
            FlowChartStepItem.MovingEvent += _SplitFlowChartItemPoint1.InputPin;
            #endregion

            #region Build Flow FlowChartFlowPinItemMoved
            FlowChartFlowPinItem.MovingEvent += _SplitFlowChartItemPoint1.InputPin;
            #endregion

            #region Build Flow SplitFlowChartItemPoint
            _SplitFlowChartItemPoint.OutputPin2 +=
                _ConvertAnythingToTrigger1.DefaultInputPin;
            _SplitFlowChartItemPoint.OutputPin1 +=
                _UpdateDependentFlowChartItemViews.In;
            #endregion

            #region Build Flow FlowChartStepPinItemMoved
            FlowChartStepPinItem.MovingEvent += _SplitFlowChartItemPoint1.InputPin;
            #endregion

            #region Build Flow UpdateDependentFlowChartItemViews
            _UpdateDependentFlowChartItemViews.Out +=
                _ConvertAnythingToTrigger2.DefaultInputPin;
            #endregion

            #region Build Flow ConvertAnythingToTrigger1
            _ConvertAnythingToTrigger1.DefaultOutputPin +=
                _TerminateAnything.DefaultInputPin;
            #endregion

            #region Build Flow ConvertAnythingToTrigger2
            _ConvertAnythingToTrigger2.DefaultOutputPin +=
                _TerminateAnything.DefaultInputPin;
            #endregion

            #region Build Flow ItemCacheInstance
            // UpdateSelectedFlowChartItemViews gets the cache only through this link.
            _ItemCache.InstanceOut +=
                _UpdateSelectedFlowChartItemViews.ItemCacheIn;
            #endregion

            #region Build Flow SplitFlowChartItemPoint1
            _SplitFlowChartItemPoint1.OutputPin2 +=
                _UpdateSelectedFlowChartItemViews.RelativePointIn;
            _SplitFlowChartItemPoint1.OutputPin1 +=
                _JoinFlowChartItemPoint.InputPin1;
            #endregion

            #region Build Flow JoinFlowChartItemPoint
            // The joined value is split a second time before the dependent-view update.
            _JoinFlowChartItemPoint.OutputPin +=
                _SplitFlowChartItemPoint.InputPin;
            #endregion
        }
        #endregion

        #region MovingFlowChartItemsFlow relatedData - Value Configurations
        /// <summary>
        /// Empty, though ChangeFlowChartItemDesign still forwards its value here; Initialize below
        /// is the same.
        /// </summary>
        public void Configure(object value)
        {
        }
        #endregion

        #region MovingFlowChartItemsFlow relatedData - Value Initializations
        public void Initialize(object value)
        {
        }
        #endregion

    #endregion
    }
    #endregion

    #region Flow: ResizingFlowChartItemFlow
    /// <summary>
    /// Resize counterpart with only two sources, FlowChartFlowRemarkItem and FlowChartStepItem;
    /// each ResizingEvent goes straight to UpdateDependentFlowChartItemViews and its output ends in
    /// a typed Terminator.
    /// </summary>
    public class ResizingFlowChartItemFlow
    {
        #region ResizingFlowChartItemFlow relatedData - Source Code Declarations

        private FlowChartFlowRemarkItem _FlowChartFlowRemarkItem = null;
        private UpdateDependentFlowChartItemViews _UpdateDependentFlowChartItemViews = null;
        private FlowChartStepItem _FlowChartStepItem = null;
        /// <summary>
        /// Generic Terminator&lt;IFlowChartItem&gt; takes the updater's output directly, with no
        /// trigger conversion as in the move flow.
        /// </summary>
        public Terminator<IFlowChartItem> _TerminateAnything = null;

        #endregion

        #region ResizingFlowChartItemFlow class constructor
        public ResizingFlowChartItemFlow()
        {
            #region ResizingFlowChartItemFlow related Instances

            #endregion
        }

        #region ResizingFlowChartItemFlow relatedData Instance Initializers

        /// <summary>
        /// The UpdateDependentFlowChartItemViews created here is a separate object from the one in
        /// MovingFlowChartItemsFlow, because each flow constructs its own.
        /// </summary>
        public void BuildInstances(AppBuilder appBuilder)
        {
            #region Source Code Instantiations
            _FlowChartFlowRemarkItem = appBuilder.SingleInstances.FlowChartFlowRemarkItemInstance;
            _UpdateDependentFlowChartItemViews = new UpdateDependentFlowChartItemViews();
            _FlowChartStepItem = appBuilder.SingleInstances.FlowChartStepItemInstance;
            _TerminateAnything = new Terminator<IFlowChartItem>();
            #endregion
        }

        #endregion

        #region ResizingFlowChartItemFlow relatedData - Flow Buildup

        public void BuildFlows()
        {
            #region Build Flow FlowChartFlowRemarkItemResized
            // Static ResizingEvent, reached through the type name like the move and design-change
            // events.
            FlowChartFlowRemarkItem.ResizingEvent +=
                _UpdateDependentFlowChartItemViews.In;
            #endregion

            #region Build Flow UpdateDependentFlowChartItemViews
            _UpdateDependentFlowChartItemViews.Out +=
                _TerminateAnything.DefaultInputPin;
            #endregion

            #region Build Flow FlowChartStepItemResized
            FlowChartStepItem.ResizingEvent +=
                _UpdateDependentFlowChartItemViews.In;
            #endregion
        }
        #endregion

        #region ResizingFlowChartItemFlow relatedData - Value Configurations
        public void Configure(object value)
        {
        }
        #endregion

        #region ResizingFlowChartItemFlow relatedData - Value Initializations
        public void Initialize(object value)
        {
        }
        #endregion

    #endregion
    }
    #endregion
}
