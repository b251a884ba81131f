/*
 * Draws a rubber-band selection rectangle on a flow chart's view and reports the area it covers.
 * FlowChartIn stores the chart, hooks three mouse handlers onto its view and passes the chart on
 * through FlowChartOut. A left press on the view itself or on its title item records a start
 * point. Dragging past the system drag distance adds a translucent Border, and further moves
 * resize it. Releasing the button removes the Border and raises SelectionAreaOut with its edges.
 */
using DALVIZO.AppDesigner.WPF.FlowChartItems;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace DALVIZO.AppDesigner.WPF.EventHandler
{
    public class HandleFlowChartMouseEvents
    {
        /// <summary>
        /// Invoked without a null check, so a handler must be attached before FlowChartIn is
        /// called.
        /// </summary>
        public event Action<FlowChart> FlowChartOut;
        public static event Action<Thickness> SelectionAreaOut;

        /// <summary>
        /// default(Point) means no valid press, so the move handler opens no rectangle while it
        /// holds that value.
        /// </summary>
        private Point _StartPoint;
        private FlowChart _FlowChart;
        private Border _SelectionBorder = null;

        public void FlowChartIn(FlowChart flowChart)
        {
            _FlowChart = flowChart;
            _FlowChart.View.MouseLeftButtonDown += FlowChartView_MouseLeftButtonDown;
            _FlowChart.View.PreviewMouseMove += View_PreviewMouseMove;
            _FlowChart.View.PreviewMouseLeftButtonUp += View_PreviewMouseLeftButtonUp;
            _SelectionBorder = null;
            FlowChartOut.Invoke(flowChart);
        }

        private void View_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (_SelectionBorder !=null)
            {
                // The Thickness holds edge positions, not sizes: Margin (10,20) with Width 30 and
                // Height 40 gives Left 10, Top 20, Right 40, Bottom 60.
                Thickness area = new Thickness()
                {
                    Left = _SelectionBorder.Margin.Left,
                    Top = _SelectionBorder.Margin.Top,
                    Bottom = _SelectionBorder.Margin.Top + _SelectionBorder.Height,
                    Right = _SelectionBorder.Margin.Left + _SelectionBorder.Width,
                };

                // The rectangle leaves the view before SelectionAreaOut runs, so subscribers never
                // see it.
                _FlowChart.View.Children.Remove(_SelectionBorder);
                _SelectionBorder = null;
                SelectionAreaOut.Invoke(area);
            }
        }

        private void View_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            Point mousePos = e.GetPosition(_FlowChart.View);

            // The e.Source == sender test lets a drag start only on the view's own background, not
            // on a child element.
            if (e.LeftButton == MouseButtonState.Pressed && _SelectionBorder == null && e.Source == sender && _StartPoint != default(Point))
            {
                if (Math.Abs(mousePos.X - _StartPoint.X) > System.Windows.SystemParameters.MinimumHorizontalDragDistance ||
                  Math.Abs(mousePos.Y - _StartPoint.Y) > System.Windows.SystemParameters.MinimumVerticalDragDistance)
                {
                    double dx = mousePos.X - _StartPoint.X;
                    double dy = mousePos.Y - _StartPoint.Y;
                    // With Left/Top alignment the Margin places the top-left corner, which moves
                    // to the mouse for leftward or upward drags: start (100,100), mouse (80,130)
                    // gives Left 80, Top 100, Width 20, Height 30.
                    Thickness start = new Thickness(_StartPoint.X, _StartPoint.Y, 0, 0);
                    if (dx < 0) start.Left = mousePos.X;
                    if (dy < 0) start.Top = mousePos.Y;

                    _SelectionBorder = new Border()
                    {
                        Background = Brushes.LightBlue,
                        BorderBrush = Brushes.Black,
                        BorderThickness = new Thickness(0.5),
                        Opacity = 0.4,
                        HorizontalAlignment = HorizontalAlignment.Left,
                        VerticalAlignment = VerticalAlignment.Top,
                        Margin = start,
                        Width = Math.Abs(dx),
                        Height = Math.Abs(dy),
                    };

                    _FlowChart.View.Children.Add(_SelectionBorder);
                }
            }
            else if (e.LeftButton == MouseButtonState.Pressed && _SelectionBorder != null)
            {
                // Recomputed from _StartPoint on each move, so the rectangle stays anchored at the
                // original press.
                Thickness margin = new Thickness(_SelectionBorder.Margin.Left, _SelectionBorder.Margin.Top, 0, 0);
                double dx = mousePos.X - _StartPoint.X;
                double dy = mousePos.Y - _StartPoint.Y;
                if (dx < 0)
                {
                    margin.Left = mousePos.X;
                }
                if(dy < 0)
                {
                    margin.Top = mousePos.Y;
                }

                _SelectionBorder.Margin = margin;

                _SelectionBorder.Height = Math.Abs(dy);
                _SelectionBorder.Width = Math.Abs(dx);
                
            }
            else if (_SelectionBorder != null)
            {
                // Mouseup independent from Flow-Window (Test need this!)
                _FlowChart.View.Children.Remove(_SelectionBorder);
                _SelectionBorder = null;
            }
        }

        private void FlowChartView_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A press on any other element resets the start point.
            if (e.Source == sender || e.Source == _FlowChart.TitleItem)
                _StartPoint = e.GetPosition(_FlowChart.View);
            else
                _StartPoint = default(Point);

        }
    }
}
