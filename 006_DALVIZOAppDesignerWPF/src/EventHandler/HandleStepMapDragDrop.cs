/*
 * Lets the user drag a step from the step-map tree onto the flow chart and reports the item with a
 * snapped drop point through Out. Configure must run once. It hooks mouse-down and mouse-move on
 * the step tree, enables dropping on the tree and the chart border, and hooks Drop on the window
 * and PreviewDrop on the border. A drag starts only after the pointer passes the system drag
 * distance with a step's text under it; it attaches a StepMapDragAdorner for the whole blocking
 * drag. A drop on the chart raises Out, and a drop elsewhere only removes the adorner.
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
using DALVIZO.AppDesigner.WPF.FlowChartItems;

namespace DALVIZO.AppDesigner.WPF.EventHandler
{
    public class HandleStepMapDragDrop : SingletonBase<HandleStepMapDragDrop>, IConfigure
    {
        /// <summary>
        /// The window-relative point of the last left press in the step tree; moves are measured
        /// against it.
        /// </summary>
        private Point _StartPoint;
        /// <summary>
        /// Set only while DoDragDrop runs, so moves during the drag cannot start a nested one.
        /// </summary>
        private bool _IsDragging = false;
        /// <summary>
        /// Non-null exactly while a drag started here is in flight. The drop handlers test it, so
        /// they skip drops from other sources, such as HandleFlowMapDragDrop, which hooks the same
        /// targets.
        /// </summary>
        private StepMapDragAdorner _StepMapDragAdorner;

        /// <summary>
        /// The empty default handler lets Out be raised safely even when nothing has subscribed.
        /// </summary>
        public event Action<AppStepMapItem, Point> Out = new Action<AppStepMapItem, Point>((a, b) => { });

        public void Configure(object arg)
        {
            MainWindow.Instance.StepMapTreeView.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(StepMapTreeView_PreviewMouseLeftButtonDown);
            MainWindow.Instance.StepMapTreeView.PreviewMouseMove += new MouseEventHandler(StepMapTreeView_PreviewMouseMove);
            MainWindow.Instance.StepMapTreeView.AllowDrop = true;
            // After a drop on the chart, PreviewDrop has already nulled the adorner, so this
            // handler does nothing; it only cleans up drops that land elsewhere on the window.
            MainWindow.Instance.Drop += new DragEventHandler(Instance_Drop);

            // A WPF element with AllowDrop false gets no drop events, so this is needed for
            // PreviewDrop below to fire.
            MainWindow.Instance.FlowChartBorder.AllowDrop = true;
            MainWindow.Instance.FlowChartBorder.PreviewDrop += new DragEventHandler(FlowChartBorder_PreviewDrop);

            _StepMapDragAdorner = null;
        }
        


        private void StepMapTreeView_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Passing null gives root-relative coordinates, which match those taken in the move
            // handler.
            _StartPoint = e.GetPosition(null);
        }

        private void StepMapTreeView_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed && (!_IsDragging))
            {
                Point position = e.GetPosition(null);
                // A drag needs movement greater than the system minimum on either axis. Example:
                // with both minimums at 4, moving from (10,10) to (15,12) qualifies on X alone.
                if ((Math.Abs(position.X - _StartPoint.X) > SystemParameters.MinimumHorizontalDragDistance) ||
                     (Math.Abs(position.Y - _StartPoint.Y) > SystemParameters.MinimumVerticalDragDistance))
                {
                    StepMapStepTreeViewItem treeViewItem = MainWindow.Instance.StepMapTreeView.SelectedItem as StepMapStepTreeViewItem;
                    if (treeViewItem != null)
                    {
                        AppStepMapItem stepMapItem = treeViewItem.StepMapItem;
                        // A TextBlock must be directly under the mouse, which limits drag starts
                        // to an item's text.
                        if (stepMapItem != null && e.MouseDevice.DirectlyOver.GetType() == typeof(TextBlock))
                        {
                            _IsDragging = true;
                            // Any adorner still attached from a drag that ended without reaching a
                            // drop handler is detached, so two never stack.
                            if (_StepMapDragAdorner != null)
                            {
                                _StepMapDragAdorner.Detach();
                                _StepMapDragAdorner = null;
                            }
                            _StepMapDragAdorner = new StepMapDragAdorner(MainWindow.Instance.MainGrid, stepMapItem);
                            _StepMapDragAdorner.Attach();
                            
                            DataObject data = new DataObject(stepMapItem);
                            // The call returns only when the drag ends, after any drop handler has
                            // run; the effect it returns is discarded.
                            DragDropEffects de = DragDrop.DoDragDrop(MainWindow.Instance.StepMapTreeView, data, DragDropEffects.Move);
                            _IsDragging = false;
                        }
                    }
                }
            }
        }

        private void Instance_Drop(object sender, DragEventArgs e)
        {
            if (_StepMapDragAdorner != null)
            {
                _StepMapDragAdorner.Detach();
                _StepMapDragAdorner = null;
                _IsDragging = false;
                e.Handled = true;
            }

        }

        private void FlowChartBorder_PreviewDrop(object sender, DragEventArgs e)
        {
            if (_StepMapDragAdorner != null)
            {
                Border border = (Border)sender;
                Grid grid = (Grid)border.Child;

                // The drop point is measured against the border's Grid child, which the cast
                // requires, and snapped with step argument 10.
                Thickness tmpThickness = AdornerEx.GetSnapPosition(e.GetPosition(grid), 10);
                Point tmpPosition = new Point(tmpThickness.Left, tmpThickness.Top);

                AppStepMapItem stepMapItem = _StepMapDragAdorner.StepMapItem;
                
                    // Reset happens before Out fires, so a throwing subscriber cannot leave a
                    // stale adorner or drag flag behind.
                    _StepMapDragAdorner.Detach();
                    _StepMapDragAdorner = null;
                    _IsDragging = false;
                    e.Handled = true;
                    Out.Invoke(stepMapItem, tmpPosition);
            }
        }
    }
}
