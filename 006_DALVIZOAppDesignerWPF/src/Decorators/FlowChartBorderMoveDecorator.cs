using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using DALVIZO.AppDesigner.WPF.Extensions;

namespace DALVIZO.AppDesigner.WPF.Decorators
{
    /// <summary>
    /// Enables the instance to get moved
    /// </summary>
    internal class FlowChartBorderMoveDecorator
    {
        /// <summary>
        /// The _decorated instance
        /// </summary>
        private Border _DecoratedInstance;

        /// <summary>
        /// The _view moved
        /// </summary>
        private bool _ViewMoved;

        /// <summary>
        /// The _first time clicked
        /// </summary>
        private bool _FirstTimeClicked;

        /// <summary>
        /// Gets the view.
        /// </summary>
        /// <value>
        /// The view.
        /// </value>
        public Thumb View { get; private set; } = new Thumb
        {
            Background = Brushes.Black,
            BorderBrush = Brushes.Transparent,
            Cursor = Cursors.ScrollAll,
            HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
            Opacity = 0.6,
            VerticalAlignment = System.Windows.VerticalAlignment.Top
        };

        /// <summary>
        /// Initializes a new instance of the <see cref="FlowChartBorderMoveDecorator"/> class.
        /// </summary>
        /// <param name="decoratedInstance">The decorated instance.</param>
        public FlowChartBorderMoveDecorator(Border decoratedInstance)
        {
            // The thumb is placed from the border's size and margin, so it is re-laid out whenever
            // the border's layout changes.
            _DecoratedInstance = decoratedInstance;
            _DecoratedInstance.LayoutUpdated += DecoratedInstance_LayoutUpdated;
            View.Loaded += (sender, e) =>
            {
                _DecoratedInstance.LayoutUpdated -= DecoratedInstance_LayoutUpdated;
                _DecoratedInstance.LayoutUpdated += DecoratedInstance_LayoutUpdated;
            };
            View.Unloaded += (sender, e) => _DecoratedInstance.LayoutUpdated -= DecoratedInstance_LayoutUpdated;
            _ViewMoved = false;
            // Drag deltas are snapped before use; sub-snap movements raise nothing.
            View.DragDelta += View_DragDelta; ;
            View.PreviewMouseLeftButtonUp += View_PreviewMouseLeftButtonUp; ; ;
            // The first left-button release after construction is consumed by this decorator
            // regardless of movement.
            _FirstTimeClicked = true;
        }

        /// <summary>
        /// Handles the PreviewMouseLeftButtonUp event of the View control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void View_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Only the very first release is handled here; later releases pass through unless a
            // move took place.
            if(_FirstTimeClicked)
            {
                _FirstTimeClicked = false;
                e.Handled = true;
            }
            // MovedEvent fires once per drag, on release, and only when at least one snapped step
            // was reported through MovingEvent.
            if (_ViewMoved)
            {
                _ViewMoved = false;
                MovedEvent(this);
                e.Handled = true;
            } 
        }

        /// <summary>
        /// Handles the DragDelta event of the View control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.Primitives.DragDeltaEventArgs"/> instance containing the event data.</param>
        private void View_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // Raw pixel deltas are converted to snapped steps, so small drags can produce a zero
            // point.
            var move = PointExtensions.ToSnapPoint(e.HorizontalChange, e.VerticalChange);
            // A zero snapped step is skipped, so listeners never receive empty moves.
            if (move.X != 0 || move.Y != 0)
            {
                _ViewMoved = true;
                MovingEvent(this, move);
            }
        }

        private void DecoratedInstance_LayoutUpdated(object sender, EventArgs e)
        {
            UpdateLayout();
        }

        /// <summary>
        /// Updates the layout.
        /// </summary>
        public void UpdateLayout()
        {
            // The thumb is smaller than the border by one handle size.
            View.Height = _DecoratedInstance.Height - Helpers.LayoutEx.FlowChartItemMoveDecoratorSize;
            View.Width = _DecoratedInstance.Width - Helpers.LayoutEx.FlowChartItemMoveDecoratorSize;
            // The border thickness equals half of each dimension minus the handle size, so the
            // thumb's border nearly fills it.
            View.BorderThickness = new Thickness
            {
                Bottom = _DecoratedInstance.Height / 2 - Helpers.LayoutEx.FlowChartItemMoveDecoratorSize,
                Left = _DecoratedInstance.Width / 2 - Helpers.LayoutEx.FlowChartItemMoveDecoratorSize,
                Right = _DecoratedInstance.Width / 2 - Helpers.LayoutEx.FlowChartItemMoveDecoratorSize,
                Top = _DecoratedInstance.Height / 2 - Helpers.LayoutEx.FlowChartItemMoveDecoratorSize
            };
            // The thumb is centred on the border. For example, a border at Left 100 with Width 200
            // and a thumb Width 180 gives Left = 100 + 100 - 90 = 110.
            View.Margin = new Thickness
            {
                Left = _DecoratedInstance.Margin.Left + _DecoratedInstance.Width / 2 - View.Width / 2,
                Top = _DecoratedInstance.Margin.Top + _DecoratedInstance.Height / 2 - View.Height / 2
            };
        }

        /// <summary>
        /// Occurs when [moving event].
        /// </summary>
        public event Action<FlowChartBorderMoveDecorator, Point> MovingEvent =
            (a, b) => { };

        /// <summary>
        /// Occurs when [moved event].
        /// </summary>
        public event Action<FlowChartBorderMoveDecorator> MovedEvent = (a) => { };
    }
}
