/*
 * Shows a drag label for an AppFlowMapItem, passing its TypeName and IsFlowStep to the base, and
 * exposes the item through FlowMapItem.
 */
using System.Windows;
using DALVIZO.AppDesigner.Contracts.DataTypes;

namespace DALVIZO.AppDesigner.WPF.Adorners
{
    internal class FlowMapDragAdorner : MapDragAdornerBase
    {
        public AppFlowMapItem FlowMapItem
        {
            get; private set;
        }

        public FlowMapDragAdorner(UIElement adornedElement, AppFlowMapItem flowMapItem) : base(adornedElement, flowMapItem.TypeName, flowMapItem.IsFlowStep)
        {
            this.FlowMapItem = flowMapItem;
        }
    }
}
