/*
 * Groups three child flows behind one object: AddNewWireItemFlow, EditWireMapItemFlow and
 * RemoveWireItemFlow. The constructor creates them. BuildInstances, BuildFlows, Configure and
 * Initialize each forward to all three in the same order: add, edit, remove. Their three
 * TriggerOut events are merged into this class's own TriggerOut, so a listener learns that one of
 * them fired but not which.
 */
namespace DALVIZO.AppDesigner
{
    using DALVIZO.AppDesigner.Contracts.BaseClasses;
    using DALVIZO.AppDesigner.Contracts.DataTypes;
    using DALVIZO.AppDesigner.Core.Patterns;
    using DALVIZO.AppDesigner.WPF.Caches;
    using DALVIZO.AppDesigner.WPF.Cloners;
    using DALVIZO.AppDesigner.WPF.Editors;
    using DALVIZO.AppDesigner.WPF.FlowChartItems;
    using DALVIZO.AppDesigner.WPF.Joiners;
    using DALVIZO.AppDesigner.WPF.Preparers;
    using DALVIZO.AppDesigner.WPF.Removers;
    using DALVIZO.AppDesigner.WPF.Setters;
    using DALVIZO.AppDesigner.WPF.Splitters;
    using DALVIZO.AppDesigner.WPF.Validators;
    using System;
    using System.Runtime.CompilerServices;
    using System.Windows.Controls;
    using System.Windows.Controls.Ribbon;

    public class ChangeWireItemFlow
    {
        public AddNewWireItemFlow AddNewWireItemFlowInstance { get; private set; }

        public EditWireMapItemFlow EditWireMapItemFlowInstance { get; private set; }

        public RemoveWireItemFlow RemoveWireItemFlowInstance { get; private set; }

        /// <summary>
        /// Creating the children here means the three properties are set once construction ends,
        /// and later calls can forward to them straight away.
        /// </summary>
        public ChangeWireItemFlow()
        {
            AddNewWireItemFlowInstance = new AddNewWireItemFlow();
            EditWireMapItemFlowInstance = new EditWireMapItemFlow();
            RemoveWireItemFlowInstance = new RemoveWireItemFlow();
        }

        public void BuildInstances(AppBuilder appBuilder)
        {
            AddNewWireItemFlowInstance.BuildInstances(appBuilder);
            EditWireMapItemFlowInstance.BuildInstances(appBuilder);
            RemoveWireItemFlowInstance.BuildInstances(appBuilder);
        }

        public void BuildFlows()
        {
            // These forwards are attached before the children wire themselves. Each lambda invokes
            // TriggerOut without a null check, so this object's TriggerOut needs a handler before
            // any child fires.
            AddNewWireItemFlowInstance.TriggerOut += () => TriggerOut();
            EditWireMapItemFlowInstance.TriggerOut += () => TriggerOut();
            RemoveWireItemFlowInstance.TriggerOut += () => TriggerOut();

            AddNewWireItemFlowInstance.BuildFlows();
            EditWireMapItemFlowInstance.BuildFlows();
            RemoveWireItemFlowInstance.BuildFlows();
        }

        public void Configure(object value)
        {
            // Configure and Initialize pass the same value unchanged to each child; this class
            // itself keeps nothing from it.
            AddNewWireItemFlowInstance.Configure(value);
            EditWireMapItemFlowInstance.Configure(value);
            RemoveWireItemFlowInstance.Configure(value);
        }

        public void Initialize(object value)
        {
            AddNewWireItemFlowInstance.Initialize(value);
            EditWireMapItemFlowInstance.Initialize(value);
            RemoveWireItemFlowInstance.Initialize(value);
        }

        public event Action TriggerOut;
    }
}
