/*
 * Routes a reorder-wires click through a chain of components. The event data from
 * ReorderWiresClicked is converted to a list of AppWireMapItem, passed to an order editor and then
 * to an updater, and the updater's result becomes a parameterless TriggerOut. BuildInstances must
 * run before BuildFlows, because the fields BuildFlows subscribes on stay null until then.
 */
#pragma warning disable // design

using System;
using System.Collections.Generic;

using DALVIZO.AppBuilder.Generator;

using DALVIZO.AppDesigner.Core.Interfaces;
using DALVIZO.AppDesigner.Core.Patterns;

using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.BaseClasses;

using DALVIZO.AppDesigner.WPF.Editors;
using DALVIZO.AppDesigner.WPF.Updaters;
using DALVIZO.AppDesigner.WPF.TypeConverters;
using DALVIZO.AppDesigner.WPF.FlowChartItems;

namespace DALVIZO.AppDesigner
{
    public class ChangeWireItemOrderFlow	
    {
	
    /// <summary>
    /// Filled from the builder's shared single instance, but BuildFlows subscribes to
    /// ReorderWiresClicked on the FlowChartWireItem type, not through this field.
    /// </summary>
    FlowChartWireItem _FlowChartWireItem = null;
    ConvertToWireMapItems _ConvertToWireMapItems = null;
    EditWireMapItemOrder _EditWireMapItemOrder = null;
    UpdateWireMapItemOrder _UpdateWireMapItemOrder = null;
		
        public ConvertToTrigger<List<AppWireMapItem>> _ConvertAnythingToTrigger1 = null;
        public ChangeWireItemOrderFlow ()
        {
        }
        public void BuildInstances(AppBuilder appBuilder)
        {
            _FlowChartWireItem = appBuilder.SingleInstances.FlowChartWireItemInstance;
            _ConvertToWireMapItems = new ConvertToWireMapItems ();
            _EditWireMapItemOrder = new EditWireMapItemOrder ();
            _UpdateWireMapItemOrder = new UpdateWireMapItemOrder ();
            _ConvertAnythingToTrigger1 = new ConvertToTrigger<List<AppWireMapItem>> ();
        	
        }
        public void BuildFlows()
        {
            FlowChartWireItem.ReorderWiresClicked += _ConvertToWireMapItems.WireMapItem;
            _ConvertToWireMapItems.Out += _EditWireMapItemOrder.In;
            _EditWireMapItemOrder.Out += _UpdateWireMapItemOrder.In;
            _UpdateWireMapItemOrder.Out += _ConvertAnythingToTrigger1.DefaultInputPin;
            // The lambda reads TriggerOut only when the trigger fires, so handlers added to
            // TriggerOut after BuildFlows still run.
            _ConvertAnythingToTrigger1.DefaultOutputPin += () => TriggerOut();
        	
        }
        public void Configure (Object value)
        {
        }
        public void Initialize (Object value)
        {
        }
		
        public event Action TriggerOut;
    }
}
