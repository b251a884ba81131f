/*
 * Collects selections from single clicks, a mouse selection area and Ctrl+A into
 * FindSelectedFlowChartItems, then marks and records the result and refreshes the toolbar buttons.
 * The found items go through SetFlowChartItemIsSelected and ConvertToItem into SetItemCache.
 * SetItemCache's output then passes SetStepMapItemIsSelected and SetFlowMapItemIsSelected in that
 * order. ConvertToTrigger drops the item so the child RenderToolBarButtons runs on a bare trigger,
 * and its TriggerOut ends at a Terminator. The ItemCache instance feeds both the finder and
 * SetItemCache.
 */
using System.Windows;
using DALVIZO.AppDesigner.Contracts.Interfaces;
using DALVIZO.AppDesigner.Core.Patterns;
using DALVIZO.AppDesigner.WPF.Caches;
using DALVIZO.AppDesigner.WPF.ConvertTypes;
using DALVIZO.AppDesigner.WPF.EventHandler;
using DALVIZO.AppDesigner.WPF.FlowChartItems;
using DALVIZO.AppDesigner.WPF.Finders;
using DALVIZO.AppDesigner.WPF.Setters;

namespace DALVIZO.AppDesigner
{
    public class SelectFlowChartItemFlow
    {
        /// <summary>
        /// This flow's own instance, separate from the one in PresentDefaultFlowChartFlow.
        /// </summary>
        public RenderToolBarButtons RenderToolBarButtonsInstance { get; private set; }

        private SetFlowMapItemIsSelected _SetFlowMapItemIsSelected = null;
        private FlowChartFlowPinItem _FlowChartFlowPinItem = null;
        private FlowChartFlowRemarkItem _FlowChartFlowRemarkItem = null;
        private FlowChartStepItem _FlowChartStepItem = null;
        private FlowChartStepPinItem _FlowChartStepPinItem = null;
        private SetFlowChartItemIsSelected _SetFlowChartItemIsSelected = null;
        private ConvertToItem _ConvertToItem = null;
        private SetStepMapItemIsSelected _SetStepMapItemIsSelected = null;
        /// <summary>
        /// Taken from appBuilder.SingleInstances, like the chart item and window event fields.
        /// </summary>
        private ItemCache _ItemCache = null;
        private HandleMainWindowMouseEvents _HandleMainWindowMouseEvents = null;
        private FlowChartWireItem _FlowChartWireItem = null;
        private FindSelectedFlowChartItems _FindSelectedFlowChartItems = null;
        private SetItemCache _SetItemCache = null;
        private HandleMainWindowKeyboardEvents _HandleMainWindowKeyboardEvents = null;

        /// <summary>
        /// Turns SetFlowMapItemIsSelected's output into the parameterless call that
        /// RenderToolBarButtons.TriggerIn takes.
        /// </summary>
        public ConvertToTrigger<IItem> _ConvertAnythingToTrigger1 = null;
        public Terminator _TerminateAnything = null;

        public SelectFlowChartItemFlow()
        {
            //  creation section
            RenderToolBarButtonsInstance = new RenderToolBarButtons();
        }

        /// <summary>
        /// Must run before BuildFlows, which uses every field set here.
        /// </summary>
        public void BuildInstances(AppBuilder appBuilder)
        {
            _SetFlowMapItemIsSelected = new SetFlowMapItemIsSelected();
            _FlowChartFlowPinItem = appBuilder.SingleInstances.FlowChartFlowPinItemInstance;
            _FlowChartFlowRemarkItem = appBuilder.SingleInstances.FlowChartFlowRemarkItemInstance;
            _FlowChartStepItem = appBuilder.SingleInstances.FlowChartStepItemInstance;
            _FlowChartStepPinItem = appBuilder.SingleInstances.FlowChartStepPinItemInstance;
            _SetFlowChartItemIsSelected = new SetFlowChartItemIsSelected();
            _ConvertToItem = new ConvertToItem();
            _SetStepMapItemIsSelected = new SetStepMapItemIsSelected();
            _ItemCache = appBuilder.SingleInstances.ItemCacheInstance;
            _HandleMainWindowMouseEvents = appBuilder.SingleInstances.HandleMainWindowMouseEventsInstance;
            _FlowChartWireItem = appBuilder.SingleInstances.FlowChartWireItemInstance;
            _FindSelectedFlowChartItems = new FindSelectedFlowChartItems();
            _SetItemCache = new SetItemCache();
            _HandleMainWindowKeyboardEvents = appBuilder.SingleInstances.HandleMainWindowKeyboardEventsInstance;
            _ConvertAnythingToTrigger1 = new ConvertToTrigger<IItem>();
            _TerminateAnything = new Terminator();

            RenderToolBarButtonsInstance.BuildInstances(appBuilder);
        }

        public void BuildFlows()
        {
            //  wiring section

            RenderToolBarButtonsInstance.TriggerOut += _TerminateAnything.DefaultInputPin;
            _SetFlowMapItemIsSelected.Out += _ConvertAnythingToTrigger1.DefaultInputPin;
            _ConvertAnythingToTrigger1.DefaultOutputPin += RenderToolBarButtonsInstance.TriggerIn;
            // SingleClickedEvent is reached through each type name, so it is static. One
            // subscription per type covers every pin, remark, step, step pin and wire item, and a
            // second BuildFlows call would subscribe again.
            FlowChartFlowPinItem.SingleClickedEvent += _FindSelectedFlowChartItems.FlowChartItemIn;
            FlowChartFlowRemarkItem.SingleClickedEvent += _FindSelectedFlowChartItems.FlowChartItemIn;
            FlowChartStepItem.SingleClickedEvent += _FindSelectedFlowChartItems.FlowChartItemIn;
            FlowChartStepPinItem.SingleClickedEvent += _FindSelectedFlowChartItems.FlowChartItemIn;
            _SetFlowChartItemIsSelected.Out += _ConvertToItem.FlowChartItems;
            _ConvertToItem.Out += _SetItemCache.ItemIn;
            _SetStepMapItemIsSelected.Out += _SetFlowMapItemIsSelected.In;
            _ItemCache.InstanceOut += _FindSelectedFlowChartItems.ItemCacheIn;
            // Selection areas come from the HandleMainWindowMouseEvents instance, not from a
            // static event.
            _HandleMainWindowMouseEvents.SelectionAreaOut += _FindSelectedFlowChartItems.SelectionAreaIn;
            FlowChartWireItem.SingleClickedEvent += _FindSelectedFlowChartItems.FlowChartItemIn;
            // InstanceOut gets a second handler here. Delegates run in subscription order, so
            // FindSelectedFlowChartItems.ItemCacheIn is called before this one.
            _ItemCache.InstanceOut += _SetItemCache.ItemCacheIn;
            _FindSelectedFlowChartItems.Out += _SetFlowChartItemIsSelected.FlowChartItemsIn;
            // Step map selection is set before flow map selection, because the flow map setter
            // takes the step map setter's output.
            _SetItemCache.Out += _SetStepMapItemIsSelected.In;
            // Ctrl+A reaches the finder's AllItemsIn pin through a static event on the keyboard
            // handler type.
            HandleMainWindowKeyboardEvents.CtrlAOut += _FindSelectedFlowChartItems.AllItemsIn;

            // The child wires itself last, after its TriggerIn and TriggerOut are attached here.
            RenderToolBarButtonsInstance.BuildFlows();
        }

        /// <summary>
        /// Only the child takes the value; Initialize below does the same.
        /// </summary>
        public void Configure(object value)
        {
            RenderToolBarButtonsInstance.Configure(value);
        }

        public void Initialize(object value)
        {
            RenderToolBarButtonsInstance.Initialize(value);
        }
    }
}
