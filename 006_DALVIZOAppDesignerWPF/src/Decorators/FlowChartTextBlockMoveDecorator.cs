/*
 * Provides a draggable Thumb that sits centred over a TextBlock; the pin and wire decorators use
 * it to move captions. The thumb re-centres itself whenever the text block's layout updates. It
 * turns drag deltas into rounded MovingEvent notifications and raises MovedEvent once, on the
 * release that ends a drag. The class never moves the text block itself. The MovingEvent
 * subscriber applies each delta to the block's margin, and the resulting layout update brings the
 * thumb along.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using DALVIZO.AppDesigner.WPF.Extensions;
using DALVIZO.AppDesigner.WPF.Helpers;

namespace DALVIZO.AppDesigner.WPF.Decorators
{
    internal class FlowChartTextBlockMoveDecorator
    {
        /// <summary>
        /// True until the first left-button release on the thumb, which is swallowed.
        /// </summary>
        private bool _FirstTimeClicked;
        private readonly TextBlock _DecoratedInstance;
        /// <summary>
        /// Set by a non-zero drag delta and cleared when the release raises MovedEvent, so a plain
        /// click without movement raises no MovedEvent.
        /// </summary>
        private bool _ViewMoved;
        public Thumb View { get; private set; } = new Thumb
                                                   {
                                                        Background = Brushes.Black,
                                                        BorderBrush = Brushes.Transparent,
                                                        Cursor = Cursors.ScrollAll,
                                                        HorizontalAlignment = HorizontalAlignment.Left,
                                                        Opacity = 0.6,
                                                        VerticalAlignment = VerticalAlignment.Top,
                                                   };

        public FlowChartTextBlockMoveDecorator(TextBlock decoratedInstance)
        {
            _DecoratedInstance = decoratedInstance;
            // Subscribing here covers the time before the thumb is loaded. Loaded removes and then
            // re-adds the handler so exactly one subscription exists. Unloaded drops it, so an
            // unloaded thumb stops tracking the block.
            _DecoratedInstance.LayoutUpdated += DecoratedInstance_LayoutUpdated;
            View.Loaded += (sender, e) =>
            {
                _DecoratedInstance.LayoutUpdated -= DecoratedInstance_LayoutUpdated;
                _DecoratedInstance.LayoutUpdated += DecoratedInstance_LayoutUpdated;
            };
            View.Unloaded += (sender, e) => _DecoratedInstance.LayoutUpdated -= DecoratedInstance_LayoutUpdated;
            _ViewMoved = false;
            View.DragDelta += View_DragDelta;
            View.PreviewMouseLeftButtonUp += View_PreviewMouseLeftButtonUp;
            _FirstTimeClicked = true;
        }

        public event Action<FlowChartTextBlockMoveDecorator, Point> MovingEvent;
        public event Action<FlowChartTextBlockMoveDecorator> MovedEvent;

        private void DecoratedInstance_LayoutUpdated(object sender, EventArgs e)
        {
            UpdateLayout();
        }

        private void View_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Marking a release handled stops later handlers on this thumb that did not ask for
            // handled events, such as an owner's single-click handler. This happens for the very
            // first release and for any release that ends a drag.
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

        private void View_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // Deltas are rounded by the helper first. A drag whose rounded change is zero in both
            // directions raises nothing and leaves _ViewMoved untouched.
            var tPoint = PointExtensions.ToRoundedPoint(e.HorizontalChange, e.VerticalChange);
            if (tPoint.X != 0 || tPoint.Y != 0)
            {
                _ViewMoved = true;
                MovingEvent(this, tPoint);
            }
        }

        /// <summary>
        /// Sizes the thumb to the text block less one decorator size in each dimension, never below
        /// one decorator size. It then centres the thumb on the block by margin. For example, a
        /// 90-wide thumb on a 100-wide block gets Left = block Left + 50 − 45.
        /// </summary>
        public void UpdateLayout()
        {
            var tHeight = _DecoratedInstance.ActualHeight - LayoutEx.FlowChartItemMoveDecoratorSize;
            var tWidth = _DecoratedInstance.ActualWidth - LayoutEx.FlowChartItemMoveDecoratorSize;
            if (tHeight < LayoutEx.FlowChartItemMoveDecoratorSize) tHeight = LayoutEx.FlowChartItemMoveDecoratorSize;
            if (tWidth < LayoutEx.FlowChartItemMoveDecoratorSize) tWidth = LayoutEx.FlowChartItemMoveDecoratorSize;
            // Each border side is half the block's matching dimension minus one decorator size,
            // clamped at zero below. The border therefore grows with large blocks and vanishes on
            // small ones.
            var tBorderThickness = new Thickness
                                   {
                                        Bottom = _DecoratedInstance.ActualHeight / 2 - LayoutEx.FlowChartItemMoveDecoratorSize,
                                        Left = _DecoratedInstance.ActualWidth / 2 - LayoutEx.FlowChartItemMoveDecoratorSize,
                                        Right = _DecoratedInstance.ActualWidth / 2 - LayoutEx.FlowChartItemMoveDecoratorSize,
                                        Top = _DecoratedInstance.ActualHeight / 2 - LayoutEx.FlowChartItemMoveDecoratorSize,
                                   };
            if (tBorderThickness.Bottom < 0) tBorderThickness.Bottom = 0;
            if (tBorderThickness.Left < 0) tBorderThickness.Left = 0;
            if (tBorderThickness.Right < 0) tBorderThickness.Right = 0;
            if (tBorderThickness.Top < 0) tBorderThickness.Top = 0;
            View.BeginInit();
            View.BorderThickness = tBorderThickness;
            View.Height = tHeight;
            View.Width = tWidth;
            // Only Left and Top are set. The thumb is aligned top-left, so its Right and Bottom
            // margins stay 0.
            View.Margin = new Thickness
            {
                Left = _DecoratedInstance.Margin.Left + _DecoratedInstance.ActualWidth / 2 - View.Width / 2,
                Top = _DecoratedInstance.Margin.Top + _DecoratedInstance.ActualHeight / 2 - View.Height / 2
            };
            View.EndInit();
        }
    }
}
