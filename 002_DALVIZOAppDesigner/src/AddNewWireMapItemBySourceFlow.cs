/*
 * Builds a new wire map item from the AddWireFromSourceClicked events of step items, step pin
 * items and flow pin items. All three feed one preparer created here, and the preparer's Out is
 * raised again as WireMapItem. BuildInstances must precede BuildFlows, because the preparer field
 * is null until then.
 */
namespace DALVIZO.AppDesigner
{
    using DALVIZO.AppDesigner.Contracts.BaseClasses;
    using DALVIZO.AppDesigner.Contracts.DataTypes;
    using DALVIZO.AppDesigner.Core.Patterns;
    using DALVIZO.AppDesigner.WPF.Caches;
    using DALVIZO.AppDesigner.WPF.FlowChartItems;
    using DALVIZO.AppDesigner.WPF.Preparers;
    using System;
    using System.Runtime.CompilerServices;

    public class AddNewWireMapItemBySourceFlow
    {
        #region External Members Instantiation
        private FlowChartStepItem _FlowChartStepItem = null;
        private FlowChartStepPinItem _FlowChartStepPinItem = null;
        private FlowChartFlowPinItem _FlowChartFlowPinItem = null;
        #endregion External Members Instantiation

        #region Variable Instantiation
        private PrepareNewWireMapItem _PrepareNewWireMapItem = null;
        #endregion Variable Instantiation

        public void BuildInstances(AppBuilder appBuilder)
        {
            _FlowChartStepItem = appBuilder.SingleInstances.FlowChartStepItemInstance;

            _PrepareNewWireMapItem = new PrepareNewWireMapItem();
            _FlowChartStepPinItem = appBuilder.SingleInstances.FlowChartStepPinItemInstance;
            _FlowChartFlowPinItem = appBuilder.SingleInstances.FlowChartFlowPinItemInstance;
        }

        public void BuildFlows()
        {
            // Event flow connections
            FlowChartStepItem.AddWireFromSourceClicked += _PrepareNewWireMapItem.SourceFlowMapItem;
            // WireMapItem is invoked without a null check, so a handler must be attached before
            // the preparer emits.
            _PrepareNewWireMapItem.Out += (a0) => WireMapItem(a0);
            // Step pins and flow pins both use the SourcePinItem input, while the step itself goes
            // to SourceFlowMapItem.
            FlowChartStepPinItem.AddWireFromSourceClicked += _PrepareNewWireMapItem.SourcePinItem;
            FlowChartFlowPinItem.AddWireFromSourceClicked += _PrepareNewWireMapItem.SourcePinItem;
        }

        public void Configure(object value)
        {
        }

        public void Initialize(object value)
        {
        }

        public event Action<AppWireMapItem> WireMapItem;
    }
}
