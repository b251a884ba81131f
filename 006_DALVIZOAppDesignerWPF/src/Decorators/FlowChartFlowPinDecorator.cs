/*
 * Adds interactive views for a flow pin to its parent chart. A move view always covers the pin's
 * icon border; a caption view is added only when the pin has a caption and is single-selected.
 * Mouse input on either view becomes this class's events, and the context menu is built on the
 * first right-click. Remove takes the views out again.
 */
using System;
using System.Windows;
using DALVIZO.AppDesigner.Contracts.Enumerators;
using DALVIZO.AppDesigner.WPF.FlowChartItems;
using DALVIZO.AppDesigner.WPF.Datatypes;

namespace DALVIZO.AppDesigner.WPF.Decorators
{
    internal class FlowChartFlowPinDecorator
    {
        private FlowChartFlowPinItem _FlowChartFlowPinItem;
        private FlowChartBorderMoveDecorator _MoveDecorator;
        private FlowChartTextBlockMoveDecorator _CaptionMoveDecorator;

        public FlowChartFlowPinDecorator(FlowChartFlowPinItem flowChartFlowPinItem)
        {
            _FlowChartFlowPinItem = flowChartFlowPinItem;

            // MoveDecorator
            _MoveDecorator = new FlowChartBorderMoveDecorator(_FlowChartFlowPinItem.IconBorder);
            _FlowChartFlowPinItem.ParentFlowChart.View.Children.Add(_MoveDecorator.View);
            _MoveDecorator.UpdateLayout();

            // Pin moves are passed on as MovingEvent with the decorator's point, and a finished
            // move is reported as DesignChangedEvent.
            _MoveDecorator.MovingEvent += (sender, point) => this.MovingEvent(point);
            _MoveDecorator.MovedEvent += (sender) => this.DesignChangedEvent();

            _MoveDecorator.View.PreviewMouseDoubleClick += (sender, e) => this.DoubleClickedEvent();
            _MoveDecorator.View.PreviewMouseRightButtonDown += (sender, e) => 
            { 
                // The context menu comes from GetContextMenu only on the first right-click and is
                // reused after that.
                if (_MoveDecorator.View.ContextMenu==null)
                    _MoveDecorator.View.ContextMenu = _FlowChartFlowPinItem.GetContextMenu();
            };
            _MoveDecorator.View.PreviewMouseLeftButtonUp += (sender, e) =>
            {
                // Only a button-up with ClickCount 1 counts as a single click. The second click of
                // a double-click has ClickCount 2 and is handled by PreviewMouseDoubleClick.
                if (e.ClickCount == 1)
                    this.SingleClickedEvent();
            };

            // CaptionMoveDecorator
            if (flowChartFlowPinItem.CaptionTextBlock != null && flowChartFlowPinItem.IsSelected == SelectionModes.SingleSelected)
            {
                _CaptionMoveDecorator = new FlowChartTextBlockMoveDecorator(_FlowChartFlowPinItem.CaptionTextBlock);
                _FlowChartFlowPinItem.ParentFlowChart.View.Children.Add(_CaptionMoveDecorator.View);
                _CaptionMoveDecorator.UpdateLayout();

                _CaptionMoveDecorator.MovingEvent += (sender, point) =>
                {
                    // The caption moves by adding the point as an offset to its margin; for
                    // example, Left 10 and X 3 give 13. Right and Bottom become 0, and no
                    // MovingEvent is raised.
                    _FlowChartFlowPinItem.CaptionTextBlock.Margin = 
                        new Thickness() { 
                            Left = _FlowChartFlowPinItem.CaptionTextBlock.Margin.Left + point.X, 
                            Top = _FlowChartFlowPinItem.CaptionTextBlock.Margin.Top + point.Y 
                        };
                }; 
                
                _CaptionMoveDecorator.MovedEvent += (sender) => this.DesignChangedEvent();

                _CaptionMoveDecorator.View.PreviewMouseDoubleClick += (sender, e) => this.DoubleClickedEvent();
                _CaptionMoveDecorator.View.PreviewMouseRightButtonDown += (sender, e) =>
                {
                    if (_CaptionMoveDecorator.View.ContextMenu == null)
                    {
                        _CaptionMoveDecorator.View.ContextMenu = _FlowChartFlowPinItem.GetContextMenu();
                    }
                };
                _CaptionMoveDecorator.View.PreviewMouseLeftButtonUp += (sender, e) =>
                {
                    if (e.ClickCount == 1)
                        this.SingleClickedEvent();
                };
            }
        }

        public void Remove()
        {
            // Each view is removed from the chart and its field is cleared, so a second call does
            // nothing.
            if (_MoveDecorator != null)
            {
                _FlowChartFlowPinItem.ParentFlowChart.View.Children.Remove(_MoveDecorator.View);
                _MoveDecorator = null;
            }

            if (_CaptionMoveDecorator != null)
            {
                _FlowChartFlowPinItem.ParentFlowChart.View.Children.Remove(_CaptionMoveDecorator.View);
                _CaptionMoveDecorator = null;
            }
        }

        /// <summary>
        /// These events are raised without null checks, so handlers must be attached before the
        /// user interacts with the views.
        /// </summary>
        public event Action DesignChangedEvent;

        public event Action SingleClickedEvent;

        public event Action DoubleClickedEvent;

        public event Action<Point> MovingEvent;
    }
}
