/*
 * Adds interactive views for a flow remark to its parent chart. A move view always covers the
 * remark's border; corner views for resizing are added only when the remark is single-selected.
 * Mouse input becomes this class's events, the context menu is built on the first right-click, and
 * Remove takes all the views out again.
 */
using System;
using System.Windows;
using DALVIZO.AppDesigner.Contracts.Enumerators;
using DALVIZO.AppDesigner.WPF.FlowChartItems;
using DALVIZO.AppDesigner.WPF.Datatypes;

namespace DALVIZO.AppDesigner.WPF.Decorators
{
    internal class FlowChartFlowRemarkDecorator
    {
        private FlowChartFlowRemarkItem _FlowChartFlowRemarkItem;
        private FlowChartBorderMoveDecorator _MoveDecorator;
        private FlowChartBorderResizeDecorator _ResizeDecorator;

        public FlowChartFlowRemarkDecorator(FlowChartFlowRemarkItem flowChartFlowRemarkItem)
        {
            _FlowChartFlowRemarkItem = flowChartFlowRemarkItem;

            // MoveDecorator
            _MoveDecorator = new FlowChartBorderMoveDecorator(_FlowChartFlowRemarkItem.FlowRemarkBorder);
            _FlowChartFlowRemarkItem.ParentFlowChart.View.Children.Add(_MoveDecorator.View);
            _MoveDecorator.UpdateLayout();

            _MoveDecorator.MovingEvent += (sender, point) => this.MovingEvent(point);
            _MoveDecorator.MovedEvent += (sender) => this.DesignChangedEvent();

            _MoveDecorator.View.PreviewMouseDoubleClick += (sender, e) => this.DoubleClickedEvent();
            _MoveDecorator.View.PreviewMouseRightButtonDown += (sender, e) => 
            { 
                if (_MoveDecorator.View.ContextMenu==null)
                    _MoveDecorator.View.ContextMenu = _FlowChartFlowRemarkItem.GetContextMenu();
            };
            // ClickCount 1 keeps the second click of a double-click from also counting as a single
            // click.
            _MoveDecorator.View.PreviewMouseLeftButtonUp += (sender, e) =>
            {
                if (e.ClickCount == 1)
                    this.SingleClickedEvent();
            };

            // ResizeDecorator
            if (_FlowChartFlowRemarkItem.IsSelected == SelectionModes.SingleSelected)
            {
                _ResizeDecorator = new FlowChartBorderResizeDecorator(flowChartFlowRemarkItem.FlowRemarkBorder);

                // Each corner decorator has its own view, so each one is added to the chart
                // separately and removed the same way in Remove.
                foreach (FlowChartBorderCornerDecorator border in _ResizeDecorator.Children)
                {
                    flowChartFlowRemarkItem.ParentFlowChart.View.Children.Add(border.View);
                    border.UpdateLayout();
                }

                _ResizeDecorator.ResizingEvent += (sender, e) =>
                {
                    // The new margin, height and width are applied to the border before
                    // ResizingEvent is raised, so handlers see the border already resized.
                    _FlowChartFlowRemarkItem.FlowRemarkBorder.Margin = e.Margin;
                    _FlowChartFlowRemarkItem.FlowRemarkBorder.Height = e.Height;
                    _FlowChartFlowRemarkItem.FlowRemarkBorder.Width = e.Width;

                    this.ResizingEvent();
                };

                // A finished resize, like a finished move, is reported as DesignChangedEvent.
                _ResizeDecorator.ResizedEvent += (sender) => this.DesignChangedEvent();
            }
        }

        public void Remove()
        {
            if (_MoveDecorator != null)
            {
                _FlowChartFlowRemarkItem.ParentFlowChart.View.Children.Remove(_MoveDecorator.View);
                _MoveDecorator = null;
            }

            // The fields are cleared after removal, so a second call leaves the chart unchanged.
            if (_ResizeDecorator != null)
            {
                foreach (FlowChartBorderCornerDecorator border in _ResizeDecorator.Children)
                {
                    _FlowChartFlowRemarkItem.ParentFlowChart.View.Children.Remove(border.View);
                }
                _ResizeDecorator = null;
            }
        }

        /// <summary>
        /// These events are raised without null checks, so handlers must be attached before the
        /// views receive input.
        /// </summary>
        public event Action SingleClickedEvent;

        public event Action DoubleClickedEvent;

        public event Action DesignChangedEvent;

        public event Action ResizingEvent;

        public event Action<Point> MovingEvent;
    }
}
