/*
 * Sends the static WirePointAddedEvent and WirePointRemovedEvent of FlowChartWireItem to
 * UpdateItemDesigns.Item. The updater's output is then turned into the argument-free TriggerOut.
 * BuildInstances must run before BuildFlows, since the updater and converter fields are null until
 * then.
 */
namespace DALVIZO.AppDesigner
{
    using DALVIZO.AppDesigner.Contracts.BaseClasses;
    using DALVIZO.AppDesigner.Core.Patterns;
    using DALVIZO.AppDesigner.WPF.FlowChartItems;
    using DALVIZO.AppDesigner.WPF.Updaters;
    using System;
    using System.Runtime.CompilerServices;

    public class AddRemoveFlowChartWirePointFlow
    {
        #region Variable Instantiation
        private UpdateItemDesigns _UpdateItemDesigns = null;
        private FlowChartWireItem _FlowChartWireItem = null;
        #endregion Variable Instantiation

        #region Generator Instantiation
        public ConvertToTrigger<DALVIZO.AppDesigner.Contracts.Interfaces.IItem> _ConvertAnythingToTrigger1 = null;
        #endregion Generator Instantiation

        public AddRemoveFlowChartWirePointFlow()
        {
        }

        public void BuildInstances(AppBuilder appBuilder)
        {
            _UpdateItemDesigns = new UpdateItemDesigns();
            _FlowChartWireItem = appBuilder.SingleInstances.FlowChartWireItemInstance;
            _ConvertAnythingToTrigger1 = new ConvertToTrigger<DALVIZO.AppDesigner.Contracts.Interfaces.IItem>();
        }

        public void BuildFlows()
        {
            // Event flow connections
            _UpdateItemDesigns.Out += _ConvertAnythingToTrigger1.DefaultInputPin;
            // TriggerOut is invoked without a null check, so a handler must be attached before a
            // wire point event arrives.
            _ConvertAnythingToTrigger1.DefaultOutputPin += () => TriggerOut();
            // Added and removed points take the same path, so nothing in this flow tells the
            // updater which of the two events fired.
            FlowChartWireItem.WirePointAddedEvent += _UpdateItemDesigns.Item;
            FlowChartWireItem.WirePointRemovedEvent += _UpdateItemDesigns.Item;
        }

        public void Configure(object value)
        {
        }

        public void Initialize(object value)
        {
        }

        public event Action TriggerOut;
    }
}
