/*
 * Lets a flow remark item be edited on double-click and passes the result on. The static
 * DoubleClicked event of FlowChartFlowRemarkItem starts a clone, edit and validate loop, and a
 * joiner takes the clicked item and the validated output on separate pins. The joiner's output
 * goes to UpdateFlowRemarkItems and then to the argument-free TriggerOut. BuildInstances must run
 * before BuildFlows, since the subscriptions go through fields that are null until then.
 */
namespace DALVIZO.AppDesigner
{
    using DALVIZO.AppDesigner.Contracts.BaseClasses;
    using DALVIZO.AppDesigner.Contracts.DataTypes;
    using DALVIZO.AppDesigner.Core.Patterns;
    using DALVIZO.AppDesigner.WPF.Cloners;
    using DALVIZO.AppDesigner.WPF.Editors;
    using DALVIZO.AppDesigner.WPF.FlowChartItems;
    using DALVIZO.AppDesigner.WPF.Joiners;
    using DALVIZO.AppDesigner.WPF.Updaters;
    using DALVIZO.AppDesigner.WPF.Validators;
    using System;
    using System.Runtime.CompilerServices;

    public class EditFlowRemarkItemFlow
    {
        #region External Members Instantiation
        private FlowChartFlowRemarkItem _FlowChartFlowRemarkItem = null;
        #endregion External Members Instantiation

        #region Variable Instantiation
        private CloneFlowRemarkItem _CloneFlowRemarkItem = null;
        private EditFlowRemarkItem _EditFlowRemarkItem = null;
        private ValidateFlowRemarkItem _ValidateFlowRemarkItem = null;
        private JoinTwoFlowRemarkItems _JoinTwoFlowRemarkItems = null;
        private UpdateFlowRemarkItems _UpdateFlowRemarkItems = null;
        #endregion Variable Instantiation

        #region Generator Instantiation
        public ConvertToTrigger<AppFlowRemarkItem> _ConvertAnythingToTrigger1 = null;
        #endregion Generator Instantiation

        public EditFlowRemarkItemFlow()
        {
        }

        public void BuildInstances(AppBuilder appBuilder)
        {
            _FlowChartFlowRemarkItem = appBuilder.SingleInstances.FlowChartFlowRemarkItemInstance;

            // The five workers and the converter are created new for this flow, while the remark
            // item comes from the builder's shared instances.
            _CloneFlowRemarkItem = new CloneFlowRemarkItem();
            _EditFlowRemarkItem = new EditFlowRemarkItem();
            _ValidateFlowRemarkItem = new ValidateFlowRemarkItem();
            _JoinTwoFlowRemarkItems = new JoinTwoFlowRemarkItems();
            _UpdateFlowRemarkItems = new UpdateFlowRemarkItems();
            _ConvertAnythingToTrigger1 = new ConvertToTrigger<AppFlowRemarkItem>();
        }

        public void BuildFlows()
        {
            // Event flow connections
            // Each double-click feeds the item to both the joiner's first pin and the
            // clone-and-edit chain, so the joiner pairs the original item with its validated
            // edited copy. Pin 1 is filled first: after a cancelled edit the next double-click
            // replaces the waiting original instead of pairing the new edit with it.
            FlowChartFlowRemarkItem.DoubleClicked += _JoinTwoFlowRemarkItems.InputPin1;
            // Subscribing through the type name means the event is static, so calling BuildFlows
            // twice would attach each handler a second time.
            FlowChartFlowRemarkItem.DoubleClicked += _CloneFlowRemarkItem.In;
            _CloneFlowRemarkItem.Out += _EditFlowRemarkItem.In;
            _EditFlowRemarkItem.Out += _ValidateFlowRemarkItem.In;
            // An item that fails validation goes back to the editor instead of leaving the flow,
            // so only items that pass reach the joiner's second pin.
            _ValidateFlowRemarkItem.InvalidOut += _EditFlowRemarkItem.In;
            _ValidateFlowRemarkItem.IsValidOut += _JoinTwoFlowRemarkItems.InputPin2;
            _JoinTwoFlowRemarkItems.OutputPin += _UpdateFlowRemarkItems.In;
            // The updater's output is converted to a trigger, so TriggerOut carries no item to its
            // listeners.
            _UpdateFlowRemarkItems.Out += _ConvertAnythingToTrigger1.DefaultInputPin;
            // TriggerOut is invoked without a null check, so a handler must be attached before the
            // first join completes.
            _ConvertAnythingToTrigger1.DefaultOutputPin += () => TriggerOut();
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
