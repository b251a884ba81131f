/*
 * Shows a drag label for an AppStepMapItem, passing its TypeName and IsFlowStep to the base, and
 * exposes the item through StepMapItem.
 */
using System.Windows;
using DALVIZO.AppDesigner.Contracts.DataTypes;

namespace DALVIZO.AppDesigner.WPF.Adorners
{
    internal class StepMapDragAdorner : MapDragAdornerBase
    {
        public AppStepMapItem StepMapItem
        {
            get; private set;
        }

        public StepMapDragAdorner(UIElement adornedElement, AppStepMapItem stepMapItem) : base(adornedElement, stepMapItem.TypeName, stepMapItem.IsFlowStep)
        {
            this.StepMapItem = stepMapItem;
        }
    }
}
