/*
 * Lets the user drag a step from the flow-map tree and drop it on the flow chart, then reports the
 * item and a snapped point through Out. Configure must run once before use; it hooks mouse-down
 * and mouse-move on the tree, Drop on the window and PreviewDrop on the chart border. A press
 * records the start point. Moving past the system drag distance, with a step's text under the
 * mouse, attaches a FlowMapDragAdorner and runs a blocking drag. A drop on the chart raises Out,
 * and a drop elsewhere on the window only removes the adorner.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using DALVIZO.AppDesigner.Core.Interfaces;
using DALVIZO.AppDesigner.WPF.TreeViewItems;
using DALVIZO.AppDesigner.WPF.Adorners;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.WPF.Helpers;
using DALVIZO.AppDesigner.Contracts.BaseClasses;

namespace DALVIZO.AppDesigner.WPF.EventHandler
{
    public class HandleFlowMapDragDrop : SingletonBase<HandleFlowMapDragDrop>, IConfigure
    {
        /// <summary>
        /// Raised with the dropped item and its position relative to the chart border's child grid,
        /// after passing through AdornerEx.GetSnapPosition with 10.
        /// </summary>
        public event Action<AppFlowMapItem, Point> Out;

        /// <summary>
        /// The window-relative point of the last left press in the tree, used in PreviewMouseMove
        /// to tell a click from a drag.
        /// </summary>
        private Point _StartPoint;
        /// <summary>
        /// Set for the whole DoDragDrop call, so further mouse moves cannot start a second drag
        /// inside the first.
        /// </summary>
        private bool _IsDragging = false;
        /// <summary>
        /// Non-null only while a drag started here is in flight. Both drop handlers test it, so
        /// they ignore drops from other sources, such as HandleStepMapDragDrop, which hooks the
        /// same window and border.
        /// </summary>
        private FlowMapDragAdorner _FlowMapDragAdorner;

        public void Configure(object arg)
        {
            MainWindow.Instance.FlowMapTreeView.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(FlowMapTreeView_PreviewMouseLeftButtonDown);
            MainWindow.Instance.FlowMapTreeView.PreviewMouseMove += new MouseEventHandler(FlowMapTreeView_PreviewMouseMove);
            MainWindow.Instance.FlowMapTreeView.AllowDrop = true;
            // After a drop on the chart, PreviewDrop has already cleared the adorner, so this
            // window-level handler only acts on drops that land elsewhere.
            MainWindow.Instance.Drop += new DragEventHandler(Instance_Drop);

            MainWindow.Instance.FlowChartBorder.PreviewDrop += new DragEventHandler(FlowChartBorder_PreviewDrop);

            _FlowMapDragAdorner = null;
        }

        
        private void FlowMapTreeView_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Passing null measures against the window root, which is the same space
            // PreviewMouseMove uses.
            _StartPoint = e.GetPosition(null);
        }

        private void FlowMapTreeView_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed && (!_IsDragging))
            {
                Point position = e.GetPosition(null);
                // Example: if both system minimums were 4, a move from (100,50) to (103,55) starts
                // a drag because 5 > 4 on Y, while a move to (103,53) does not.
                if ((Math.Abs(position.X - _StartPoint.X) > SystemParameters.MinimumHorizontalDragDistance) ||
                     (Math.Abs(position.Y - _StartPoint.Y) > SystemParameters.MinimumVerticalDragDistance))
                {
                    FlowMapStepTreeViewItem treeViewItem = MainWindow.Instance.FlowMapTreeView.SelectedItem as FlowMapStepTreeViewItem;
                    if (treeViewItem != null)
                    {
                        AppFlowMapItem flowMapItem = treeViewItem.FlowMapItem;
                        // The drag starts only when a TextBlock is directly under the mouse, so
                        // presses on other parts of the tree never start one.
                        if (flowMapItem != null && e.MouseDevice.DirectlyOver.GetType() == typeof(TextBlock))
                        {
                            _IsDragging = true;
                            // An adorner left over from an earlier drag that no drop handler
                            // cleared is detached first, so only one adorner is ever attached.
                            if (_FlowMapDragAdorner != null)
                            {
                                _FlowMapDragAdorner.Detach();
                                _FlowMapDragAdorner = null;
                            }
                            _FlowMapDragAdorner = new FlowMapDragAdorner(MainWindow.Instance.MainGrid, flowMapItem);
                            _FlowMapDragAdorner.Attach();

                            DataObject data = new DataObject(flowMapItem);
                            // DoDragDrop blocks until the drop or cancel, and the drop handlers
                            // run inside this call. Only after it returns is _IsDragging cleared.
                            // The returned effect is not used.
                            DragDropEffects de = DragDrop.DoDragDrop(MainWindow.Instance.StepMapTreeView, data, DragDropEffects.Move);
                            _IsDragging = false;
                        }
                    }
                }
            }
        }

        private void Instance_Drop(object sender, DragEventArgs e)
        {
            if (_FlowMapDragAdorner != null)
            {
                _FlowMapDragAdorner.Detach();
                _FlowMapDragAdorner = null;
                _IsDragging = false;
                e.Handled = true;
            }

        }

        private void FlowChartBorder_PreviewDrop(object sender, DragEventArgs e)
        {
            if (_FlowMapDragAdorner != null)
            {
                Border border = (Border)sender;
                Grid grid = (Grid)border.Child;

                // The point is taken relative to the border's child, which must be a Grid or the
                // cast throws.
                Thickness tmpThickness = AdornerEx.GetSnapPosition(e.GetPosition(grid), 10);
                Point tmpPosition = new Point(tmpThickness.Left, tmpThickness.Top);

                AppFlowMapItem flowMapItem = _FlowMapDragAdorner.FlowMapItem;
                // All drag state is reset before Out is raised, so the handler is ready for the
                // next drag even if a subscriber throws.
                _FlowMapDragAdorner.Detach();
                _FlowMapDragAdorner = null;
                _IsDragging = false;
                e.Handled = true;
                // Out has no default handler in this class, so it needs a subscriber before the
                // first drop on the chart.
                Out.Invoke(flowMapItem, tmpPosition);
            }
        }
    }
}
