/*
 * Places move handles for a step pin on the canvas of the flow chart that owns the pin's step. One
 * handle sits over the pin's icon border, and a second sits over the caption text block when the
 * pin has a caption. The icon handle forwards its drag deltas to MovingEvent, leaving the owner to
 * move the pin. The caption handle moves the caption itself by shifting its margin and never
 * raises MovingEvent. Both handles relay drops, double clicks and single clicks in the same way
 * and build their context menus on first use. Remove takes them off the canvas.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using DALVIZO.AppDesigner.WPF.FlowChartItems;
using DALVIZO.AppDesigner.WPF.Helpers;

namespace DALVIZO.AppDesigner.WPF.Decorators
{
    internal class FlowChartStepPinDecorator
    {
        private readonly FlowChartStepPinItem _FlowChartStepPinItem;
        private FlowChartBorderMoveDecorator _IconMoveDecorator;
        private FlowChartTextBlockMoveDecorator _CaptionMoveDecorator;

        public event Action SingleClickedEvent;

        public event Action DesignChangedEvent;

        public event Action DoubleClickedEvent;

        public event Action<Point> MovingEvent;

        public FlowChartStepPinDecorator(FlowChartStepPinItem flowChartStepPinItem)
        {
            _FlowChartStepPinItem = flowChartStepPinItem;

            //Icon
            _IconMoveDecorator = new FlowChartBorderMoveDecorator(_FlowChartStepPinItem.IconBorder);
            // The canvas is reached through two hops, pin to step to chart, so the pin must
            // already belong to a step placed in a chart.
            _FlowChartStepPinItem.ParentStepItem.ParentFlowChart.View.Children.Add(_IconMoveDecorator.View);
            _IconMoveDecorator.UpdateLayout();
            // Icon drags are only forwarded; this class does not move the icon border itself.
            _IconMoveDecorator.MovingEvent += (sender, point) => MovingEvent(point);
            _IconMoveDecorator.MovedEvent += (sender) => { DesignChangedEvent(); };
            _IconMoveDecorator.View.PreviewMouseDoubleClick += (sender, e) => { DoubleClickedEvent(); };
            _IconMoveDecorator.View.PreviewMouseRightButtonDown += (sender, e) =>
                                                                   {
                                                                       // Built on the first right-button press and kept on
                                                                       // the view for later presses.
                                                                       if (_IconMoveDecorator.View.ContextMenu == null) _IconMoveDecorator.View.ContextMenu = _FlowChartStepPinItem.GetContextMenu();
                                                                   };
            _IconMoveDecorator.View.PreviewMouseLeftButtonUp += (sender, e) => { if (e.ClickCount == 1) SingleClickedEvent(); };

            //Caption
            if (flowChartStepPinItem.CaptionTextBlock != null)
            {
                _CaptionMoveDecorator = new FlowChartTextBlockMoveDecorator(_FlowChartStepPinItem.CaptionTextBlock);
                _FlowChartStepPinItem.ParentStepItem.ParentFlowChart.View.Children.Add(_CaptionMoveDecorator.View);
                _CaptionMoveDecorator.UpdateLayout();
                // Each delta is added to the caption's current Left and Top margin, and Right and
                // Bottom become 0. For example, a delta of (3, -2) on a margin of (10, 20) gives
                // (13, 18).
                _CaptionMoveDecorator.MovingEvent += (sender, point) => { _FlowChartStepPinItem.CaptionTextBlock.Margin = new Thickness{Left = _FlowChartStepPinItem.CaptionTextBlock.Margin.Left + point.X, Top = _FlowChartStepPinItem.CaptionTextBlock.Margin.Top + point.Y}; };
                _CaptionMoveDecorator.MovedEvent += (sender) => { DesignChangedEvent(); };
                _CaptionMoveDecorator.View.PreviewMouseDoubleClick += (sender, e) => { DoubleClickedEvent(); };
                _CaptionMoveDecorator.View.PreviewMouseRightButtonDown += (sender, e) =>
                                                                          {
                                                                              if (_CaptionMoveDecorator.View.ContextMenu == null)
                                                                              {
                                                                                  // Both handles show the pin's context menu, but each
                                                                                  // view builds and keeps its own instance.
                                                                                  _CaptionMoveDecorator.View.ContextMenu = _FlowChartStepPinItem.GetContextMenu();
                                                                              }
                                                                          };
                _CaptionMoveDecorator.View.PreviewMouseLeftButtonUp += (sender, e) => { if (e.ClickCount == 1) SingleClickedEvent(); };
            }
        }

        /// <summary>
        /// Fields are nulled after their views are removed, so a repeated call removes nothing
        /// twice.
        /// </summary>
        public void Remove()
        {
            if (_IconMoveDecorator != null)
            {
                _FlowChartStepPinItem.ParentStepItem.ParentFlowChart.View.Children.Remove(_IconMoveDecorator.View);
                _IconMoveDecorator = null;
            }
            if (_CaptionMoveDecorator != null)
            {
                _FlowChartStepPinItem.ParentStepItem.ParentFlowChart.View.Children.Remove(_CaptionMoveDecorator.View);
                _CaptionMoveDecorator = null;
            }
        }
    }
}
