/*
 * Attaches editing handles for one flow-chart step to its parent chart's canvas and relays their
 * gestures as this class's own events. The constructor always creates a move handle over the step
 * border. Only when the step is singly selected does it also create resize corner handles. Each
 * handle's view is added to the parent chart's View.Children and positioned straight away. Remove
 * takes the handles off the canvas again.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls.Primitives;
using DALVIZO.AppDesigner.WPF.FlowChartItems;
using DALVIZO.AppDesigner.WPF.Helpers;

namespace DALVIZO.AppDesigner.WPF.Decorators
{
    internal class FlowChartStepDecorator
    {
        /// <summary>
        /// Step being edited. Its StepBorder is the element the handles track, and its
        /// ParentFlowChart owns the canvas they are added to.
        /// </summary>
        private readonly FlowChartStepItem _FlowChartStepItem;
        private FlowChartBorderMoveDecorator _MoveDecorator;
        private FlowChartBorderResizeDecorator _ResizeDecorator;

        public event Action SingleClickedEvent;

        public event Action DesignChangedEvent;

        public event Action DoubleClickedEvent;

        public event Action<Point> MovingEvent;

        public event Action ResizingEvent;

        public FlowChartStepDecorator(FlowChartStepItem flowChartStepItem)
        {
            _FlowChartStepItem = flowChartStepItem;

            //Move
            _MoveDecorator = new FlowChartBorderMoveDecorator(_FlowChartStepItem.StepBorder);
            _FlowChartStepItem.ParentFlowChart.View.Children.Add(_MoveDecorator.View);
            _MoveDecorator.UpdateLayout();
            // Drag deltas are forwarded unchanged while the drag runs. The final drop (MovedEvent)
            // is reported as a design change, not as a move.
            _MoveDecorator.MovingEvent += (sender, point) => MovingEvent(point);
            _MoveDecorator.MovedEvent += (sender) => { DesignChangedEvent(); };
            _MoveDecorator.View.PreviewMouseDoubleClick += (sender, e) => { DoubleClickedEvent(); };
            _MoveDecorator.View.PreviewMouseRightButtonDown += (sender, e) =>
                                                               {
                                                                   // The context menu is built on the first
                                                                   // right-button press and then reused on later
                                                                   // presses.
                                                                   if (_MoveDecorator.View.ContextMenu == null) _MoveDecorator.View.ContextMenu = _FlowChartStepItem.GetContextMenu();
                                                               };
            // Only releases with a ClickCount of 1 count as single clicks, so a release that
            // belongs to a repeated click is not reported here.
            _MoveDecorator.View.PreviewMouseLeftButtonUp += (sender, e) => { if (e.ClickCount == 1) SingleClickedEvent(); };

            //Resize
            if (_FlowChartStepItem.IsSelected == Contracts.Enumerators.SelectionModes.SingleSelected)
            {
                // Resize corners exist only for a single selection. Otherwise _ResizeDecorator
                // stays null and Remove skips it.
                _ResizeDecorator = new FlowChartBorderResizeDecorator(_FlowChartStepItem.StepBorder);
                foreach (var flowChartBorderCornerDecorator in _ResizeDecorator.Children)
                {
                    _FlowChartStepItem.ParentFlowChart.View.Children.Add(flowChartBorderCornerDecorator.View);
                    flowChartBorderCornerDecorator.UpdateLayout();
                }
                _ResizeDecorator.ResizingEvent += (sender, e) =>
                                                  {
                                                      // The proposed margin and size are written onto the
                                                      // step border before ResizingEvent is raised, so
                                                      // listeners already see the new geometry.
                                                      _FlowChartStepItem.StepBorder.Margin = e.Margin;
                                                      _FlowChartStepItem.StepBorder.Height = e.Height;
                                                      _FlowChartStepItem.StepBorder.Width = e.Width;
                                                      ResizingEvent();
                                                  };
                _ResizeDecorator.ResizedEvent += (sender) => { DesignChangedEvent(); };
            }
        }

        /// <summary>
        /// Each field is nulled after its views are removed, so a repeated call finds nothing left
        /// to remove.
        /// </summary>
        public void Remove()
        {
            if (_MoveDecorator != null)
            {
                _FlowChartStepItem.ParentFlowChart.View.Children.Remove(_MoveDecorator.View);
                _MoveDecorator = null;
            }
            if (_ResizeDecorator != null)
            {
                foreach (var flowChartBorderCornerDecorator in _ResizeDecorator.Children)
                {
                    _FlowChartStepItem.ParentFlowChart.View.Children.Remove(flowChartBorderCornerDecorator.View);
                }
                _ResizeDecorator = null;
            }
        }
    }
}
