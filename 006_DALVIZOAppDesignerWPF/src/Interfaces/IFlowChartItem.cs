/*
 * Contract for flow chart views: moving by a relative point, redrawing, and setting and reporting
 * selection state.
 */
using DALVIZO.AppDesigner.Contracts.Enumerators;
using System.Windows;

namespace DALVIZO.AppDesigner.WPF.Interfaces
{
    public interface IFlowChartItem
    {
        void MoveView(Point relativePoint);

        void UpdateView();
        void SetSingleSelect();
        void SetMultiSelect();
        void SetNotSelected();
        SelectionModes IsSelected { get; }
    }
}
