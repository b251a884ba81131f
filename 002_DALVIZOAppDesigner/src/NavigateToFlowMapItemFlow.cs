/*
 * Gathers every request to navigate to a flow map item into the single FlowMapItem event. The
 * sources are a step map step double-click after conversion, a flow chart step's navigate request,
 * step map path and flow map step double-clicks, and the flow path button. BuildInstances must run
 * first, because BuildFlows subscribes through the fields it fills.
 */
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.WPF.EventHandler;
using DALVIZO.AppDesigner.WPF.ConvertTypes;
using DALVIZO.AppDesigner.WPF.FlowChartItems;
using DALVIZO.AppDesigner.WPF.TreeViewItems;
using DALVIZO.AppDesigner.WPF.TypeConverters;
using System;

namespace DALVIZO.AppDesigner
{
    public class NavigateToFlowMapItemFlow
    {
        ConvertToFlowMapItem _ConvertToFlowMapItem = null;
        FlowChartStepItem _FlowChartStepItem = null;
        HandleFlowPathButtonClickEvent _HandleFlowPathButtonClickEvent = null;
        public StepMapStepTreeViewItem StepMapStepTreeViewItemInstance { get; set; }
        public StepMapPathTreeViewItem StepMapPathTreeViewItemInstance { get; set; }
        public FlowMapStepTreeViewItem FlowMapStepTreeViewItemInstance { get; set; }
        public void BuildInstances(AppBuilder appBuilder)
        {
            _ConvertToFlowMapItem = new ConvertToFlowMapItem();
            _FlowChartStepItem = appBuilder.SingleInstances.FlowChartStepItemInstance;
            _HandleFlowPathButtonClickEvent = appBuilder.SingleInstances.HandleFlowPathButtonClickEventInstance;
        }
        public void BuildFlows()
        {
            // These are static events on the item types, so calling BuildFlows a second time adds
            // every handler again.
            StepMapStepTreeViewItem.DoubleClicked += _ConvertToFlowMapItem.StepMapItem;
            // Only the step map step goes through the converter; the other sources already deliver
            // an AppFlowMapItem and are forwarded directly.
            _ConvertToFlowMapItem.Out += (a0) => FlowMapItem(a0);
            FlowChartStepItem.NavigateToEvent += (a0) => FlowMapItem(a0);
            StepMapPathTreeViewItem.DoubleClicked += (a0) => FlowMapItem(a0);
            FlowMapStepTreeViewItem.DoubleClicked += (a0) => FlowMapItem(a0);
            _HandleFlowPathButtonClickEvent.DefaultOutputPin += (a0) => FlowMapItem(a0);
        }
        public void Configure(object value)
        {
        }
        public void Initialize(object value)
        {
        }
        public event Action<AppFlowMapItem> FlowMapItem;
    }
}
