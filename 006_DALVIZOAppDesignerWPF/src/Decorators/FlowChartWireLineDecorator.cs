/*
 * Provides a draggable Thumb handle for one wire segment, a WPF Line, placed either at the
 * segment's midpoint or on its end point. The handle repositions itself whenever the line's layout
 * updates. It reports snapped drag deltas through MovingEvent and raises MovedEvent on the release
 * that ends a drag. The decorator never changes the line; subscribers to MovingEvent decide what a
 * delta does to it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;
using DALVIZO.AppDesigner.WPF.Helpers;
using DALVIZO.AppDesigner.WPF.Extensions;

namespace DALVIZO.AppDesigner.WPF.Decorators
{
    internal class FlowChartWireLineDecorator
    {
        public enum DecoratorPositions
        {
            CenterOfLine,
            EndOfLine
        }

        /// <summary>
        /// Fixed at construction. It decides the thumb's look in the constructor and the anchor
        /// point in UpdateLayout.
        /// </summary>
        private DecoratorPositions _DecoratorPosition;
        private bool _ViewMoved;
        private bool _FirstTimeClicked;

        /// <summary>
        /// The segment the handle tracks, exposed so MovingEvent subscribers can change its
        /// coordinates.
        /// </summary>
        public Line DecoratedInstance { get; private set; }
        public Thumb View { get; private set; } = new Thumb
                                                  {
                                                      Background = Brushes.Black,
                                                      BorderBrush = Brushes.Transparent,
                                                      HorizontalAlignment = HorizontalAlignment.Left,
                                                      Opacity = 0.6,
                                                      VerticalAlignment = VerticalAlignment.Top,
                                                  };

        public FlowChartWireLineDecorator(Line decoratedInstance, DecoratorPositions decoratorPosition)
        {
            DecoratedInstance = decoratedInstance;
            _DecoratorPosition = decoratorPosition;
            _ViewMoved = false;
            switch (_DecoratorPosition)
            {
                // Centre handles are squares twice the decorator size with a border half that
                // size. End handles are squares one decorator size across, drawn by the template
                // below.
                case DecoratorPositions.CenterOfLine:
                    View.BorderThickness = new Thickness(LayoutEx.FlowChartItemMoveDecoratorSize / 2);
                    View.Cursor = Cursors.Hand;
                    View.Height = LayoutEx.FlowChartItemMoveDecoratorSize * 2;
                    View.Width = LayoutEx.FlowChartItemMoveDecoratorSize * 2;
                    break;
                case DecoratorPositions.EndOfLine:
                    View.Cursor = Cursors.ScrollAll;
                    // The template is parsed again for each end handle, so every handle gets its
                    // own template instance.
                    View.Template = (ControlTemplate)XamlReader.Parse(_EndOfLineTermplate);
                    View.Height = LayoutEx.FlowChartItemMoveDecoratorSize;
                    View.Width = LayoutEx.FlowChartItemMoveDecoratorSize;
                    break;
                default:
                    // Only the two defined positions are accepted, which is why UpdateLayout has
                    // no default branch.
                    throw new ArgumentOutOfRangeException(nameof(decoratorPosition));
            }
            // Same subscription pattern as the caption handle. Loaded removes and then re-adds the
            // handler so exactly one subscription exists, and Unloaded drops it.
            DecoratedInstance.LayoutUpdated += DecoratedInstance_LayoutUpdated;
            View.Loaded += (sender, e) =>
            {
                DecoratedInstance.LayoutUpdated -= DecoratedInstance_LayoutUpdated;
                DecoratedInstance.LayoutUpdated += DecoratedInstance_LayoutUpdated;
            };
            View.Unloaded += (sender, e) => DecoratedInstance.LayoutUpdated -= DecoratedInstance_LayoutUpdated;
            View.DragDelta += View_DragDelta;
            View.PreviewMouseLeftButtonUp += View_PreviewMouseLeftButtonUp;
            _FirstTimeClicked = true;
        }

        private void DecoratedInstance_LayoutUpdated(object sender, EventArgs e)
        {
            UpdateLayout();
        }

        public void UpdateLayout()
        {
            switch (_DecoratorPosition)
            {
                case DecoratorPositions.CenterOfLine:
                    // Centres the thumb on the segment's midpoint. For a line from (0, 0) to (100,
                    // 40) and a 20 by 20 thumb, Left is (0 + 100 − 20) / 2 = 40 and Top is (0 + 40
                    // − 20) / 2 = 10.
                    View.Margin = new Thickness
                                  {
                                      Left = (DecoratedInstance.X1 + DecoratedInstance.X2 - View.Width) / 2,
                                      Top = (DecoratedInstance.Y1 + DecoratedInstance.Y2 - View.Height) / 2,
                                  };
                    break;
                case DecoratorPositions.EndOfLine:
                    // Centres the thumb on the end point (X2, Y2), the joint shared with the next
                    // segment.
                    View.Margin = new Thickness
                                  {
                                      Left = DecoratedInstance.X2 - View.Width / 2,
                                      Top = DecoratedInstance.Y2 - View.Height / 2,
                                  };
                    break;
            }
        }

        public event Action<FlowChartWireLineDecorator, Point> MovingEvent;
        public event Action<FlowChartWireLineDecorator> MovedEvent;

        private void View_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // Deltas are snapped by the helper before use. A drag that snaps to zero in both
            // directions raises nothing.
            var tPoint = PointExtensions.ToSnapPoint(e.HorizontalChange, e.VerticalChange);
            if (tPoint.X != 0 || tPoint.Y != 0)
            {
                _ViewMoved = true;
                MovingEvent(this, tPoint);
            }
        }

        private void View_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The first release and any release that ends a drag are marked handled. Later
            // handlers on this thumb that did not ask for handled events then do not see them.
            if (_FirstTimeClicked)
            {
                _FirstTimeClicked = false;
                e.Handled = true;
            }
            if (_ViewMoved)
            {
                _ViewMoved = false;
                MovedEvent(this);
                e.Handled = true;
            }
        }

        /// <summary>
        /// End-handle look: a white box with a 2-unit black border around the thumb's content.
        /// </summary>
        private static string _EndOfLineTermplate = "<ControlTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' TargetType=\"Thumb\"><Border BorderThickness= \"2\" BorderBrush=\"Black\" Background=\"White\"><ContentPresenter/></Border></ControlTemplate>";
    }
}
