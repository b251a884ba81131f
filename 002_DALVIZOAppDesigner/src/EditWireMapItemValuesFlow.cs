/*
 * Clones a wire map item, lets the copy be edited, and checks the edit for syntax, then
 * connection, then uniqueness. It then emits the joiner's two-item output through
 * DefaultOutputPin. DefaultInputPin is the only entry point, and it is called directly rather than
 * subscribed to an event. Any validator that rejects an item sends it back to the editor. As a
 * result, the joiner's second pin only receives items that passed all three checks in order.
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
    using DALVIZO.AppDesigner.WPF.Setters;
    using DALVIZO.AppDesigner.WPF.Validators;
    using System;
    using System.Runtime.CompilerServices;
    using System.Windows.Controls;

    public class EditWireMapItemValuesFlow
    {
        #region Variable Instantiation
        private CloneWireMapItem _CloneWireMapItem = null;
        private EditWireMapItem _EditWireMapItem = null;
        private ValidateWireMapItemSyntax _ValidateWireMapItemSyntax = null;
        private ValidateWireMapItemConnection _ValidateWireMapItemConnection = null;
        private ValidateWireMapItemUniqueness _ValidateWireMapItemUniqueness = null;
        private JoinTwoWireMapItems _JoinTwoWireMapItems = null;
        #endregion Variable Instantiation

        #region Generator Instantiation
        public ConvertToTrigger<AppWireMapItem> _ConvertAnythingToTrigger1 = null;
        #endregion Generator Instantiation

        public EditWireMapItemValuesFlow()
        {
        }

        public void BuildInstances(AppBuilder appBuilder)
        {
            _CloneWireMapItem = new CloneWireMapItem();
            _EditWireMapItem = new EditWireMapItem();
            _ValidateWireMapItemSyntax = new ValidateWireMapItemSyntax();
            _ValidateWireMapItemConnection = new ValidateWireMapItemConnection();
            _ValidateWireMapItemUniqueness = new ValidateWireMapItemUniqueness();
            _JoinTwoWireMapItems = new JoinTwoWireMapItems();
            _ConvertAnythingToTrigger1 = new ConvertToTrigger<AppWireMapItem>();
        }

        public void BuildFlows()
        {
            // Event flow connections
            _CloneWireMapItem.DefaultOutputPin += _EditWireMapItem.In;
            _EditWireMapItem.Out += _ValidateWireMapItemSyntax.DefaultInputPin;
            _ValidateWireMapItemSyntax.InvalidOutputPin += _EditWireMapItem.In;
            _ValidateWireMapItemSyntax.ValidOutputPin += _ValidateWireMapItemConnection.DefaultInputPin;
            _ValidateWireMapItemConnection.InvalidOutputPin += _EditWireMapItem.In;
            // The converter is fed by DefaultInputPin, not by the end of the chain. Each new input
            // therefore sends a reset to the joiner before any of its pins is filled.
            _ConvertAnythingToTrigger1.DefaultOutputPin += _JoinTwoWireMapItems.ResetInputPin;
            _ValidateWireMapItemUniqueness.ValidOutputPin += _JoinTwoWireMapItems.InputPin2;
            // DefaultOutputPin is invoked without a null check. AddNewWireItemFlow subscribes to
            // it before calling this method, so the handler exists before the joiner can emit.
            _JoinTwoWireMapItems.OutputPin += (a0,a1) => DefaultOutputPin(a0, a1);
            // Connection-valid items enter the uniqueness check as the new item, next to the old
            // item that DefaultInputPin hands over first.
            _ValidateWireMapItemConnection.ValidOutputPin += _ValidateWireMapItemUniqueness.NewWireMapItemInputPin;
            _ValidateWireMapItemUniqueness.InvalidOutputPin += _EditWireMapItem.In;
        }

        public void Configure(object value)
        {
        }

        public void Initialize(object value)
        {
        }

        public void DefaultInputPin(AppWireMapItem wireMapItem)
        {
            // Order matters here. The reset reaches the joiner first, and the uniqueness check
            // holds the old item before the clone call starts the chain that can deliver a new
            // one. The original reaches InputPin1 last, only after the clone call returns.
            _ConvertAnythingToTrigger1.DefaultInputPin(wireMapItem);
            _ValidateWireMapItemUniqueness.OldWireMapItemInputPin(wireMapItem);
            _CloneWireMapItem.DefaultInputPin(wireMapItem);
            _JoinTwoWireMapItems.InputPin1(wireMapItem);
        }

        public event Action<AppWireMapItem, AppWireMapItem> DefaultOutputPin;
    }
}
