/*
 * Draws a rubber-band selection rectangle on the cached flow-chart view while the left button is
 * dragged, and reports its bounds through SelectionAreaOut on release. Initialize must run first;
 * it hooks preview mouse events on the main grid. A press on the view, its title item, the chart
 * border's child, or a line placed directly in the view records startPoint. Any other press resets
 * startPoint to the default point, which disables the band. Movement past the system drag distance
 * adds a translucent Border to the view, later moves resize it, and release removes it and raises
 * the event.
 */
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.Core.Interfaces;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace DALVIZO.AppDesigner.WPF.EventHandler
{
    public class HandleMainWindowMouseEvents : IInitialize
    {
        /// <summary>
        /// Left and Top give one corner and Right and Bottom the opposite corner, in view
        /// coordinates. Example: a band at margin (20,30), 50 wide and 40 high, yields Left 20, Top
        /// 30, Right 70, Bottom 70.
        /// </summary>
        public event Action<Thickness> SelectionAreaOut;

        /// <summary>
        /// The default point (0,0) also means "no start", so a press exactly at the view's origin
        /// cannot begin a band.
        /// </summary>
        private Point startPoint;
        /// <summary>
        /// The band currently shown in the view, or null when there is none.
        /// </summary>
        private Border _SelectionBorder = null;
        private void PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // A release with no band, as after a plain click, raises nothing and leaves startPoint
            // unchanged.
            if (_SelectionBorder != null)
            {
                Thickness returnThickness = new Thickness()
                {
                    Left = _SelectionBorder.Margin.Left,
                    Top = _SelectionBorder.Margin.Top,
                    Bottom = _SelectionBorder.Margin.Top + _SelectionBorder.Height,
                    Right = _SelectionBorder.Margin.Left + _SelectionBorder.Width
                };

                // The band is removed before the event fires, so handlers see the view without it.
                Cache<WPF.FlowChartItems.FlowChart>.Value.View.Children.Remove(_SelectionBorder);
                _SelectionBorder = null;

                SelectionAreaOut.Invoke(returnThickness);
            }
        }

        private void PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (Cache<WPF.FlowChartItems.FlowChart>.Value == null)
                return;

            if (startPoint == default(Point))
                return;
            
            Point mousePosition = e.GetPosition(Cache<WPF.FlowChartItems.FlowChart>.Value.View);
            // A new band starts only when the move's Source is the view itself, not one of its
            // child elements.
            if (e.LeftButton == MouseButtonState.Pressed && (_SelectionBorder == null) && (e.Source == Cache<WPF.FlowChartItems.FlowChart>.Value.View) && (startPoint != default(Point)))
            {
                if ((System.Math.Abs(mousePosition.X - startPoint.X) > SystemParameters.MinimumHorizontalDragDistance) || (System.Math.Abs(mousePosition.Y - startPoint.Y) > SystemParameters.MinimumVerticalDragDistance))
                {
                    double diffX = mousePosition.X - startPoint.X;
                    double diffY = mousePosition.Y - startPoint.Y;

                    // The margin holds the band's top-left corner, which on each axis is the
                    // smaller of the start and mouse values. Example: start (100,80) and mouse
                    // (60,120) give diffX -40, so Left is 60; diffY is 40, so Top stays 80; width
                    // and height are both 40.
                    Thickness thickness = new Thickness(startPoint.X, startPoint.Y, 0, 0);
                    if (diffX < 0)
                        thickness.Left = mousePosition.X;
                    if (diffY < 0)
                        thickness.Top = mousePosition.Y;
                    _SelectionBorder = new Border()
                    {
                        Background = Brushes.LightBlue,
                        BorderBrush = Brushes.Black,
                        BorderThickness = new Thickness(0.5),
                        Opacity = 0.4,
                        HorizontalAlignment = HorizontalAlignment.Left,
                        VerticalAlignment = VerticalAlignment.Top,
                        Margin = thickness,
                        Width = System.Math.Abs(diffX),
                        Height = System.Math.Abs(diffY),
                    };

                    // The band is added to the view's own children, so its margin uses the same
                    // coordinates as startPoint.
                    Cache<WPF.FlowChartItems.FlowChart>.Value.View.Children.Add(_SelectionBorder);
                }
            }
            else if ((e.LeftButton == MouseButtonState.Pressed) && (_SelectionBorder != null))
            {
                // The same corner arithmetic runs on every move while the button stays down, so
                // the band can be dragged past the start point in any direction.
                Thickness thickness = new Thickness(startPoint.X, startPoint.Y, 0, 0);
                double diffX = mousePosition.X - startPoint.X;
                double diffY = mousePosition.Y - startPoint.Y;

                if (diffX < 0)
                    thickness.Left = mousePosition.X;
                if (diffY < 0)
                    thickness.Top = mousePosition.Y;

                _SelectionBorder.Margin = thickness;
                _SelectionBorder.Height = System.Math.Abs(diffY);
                _SelectionBorder.Width = System.Math.Abs(diffX);
            }
            else if (_SelectionBorder != null)
            {
                // A move that arrives with the button up while a band is still shown removes the
                // band without raising SelectionAreaOut.
                Cache<WPF.FlowChartItems.FlowChart>.Value.View.Children.Remove(_SelectionBorder);
                _SelectionBorder = null;

            }
        }

        private void MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // As in PreviewMouseMove: until a flow is charted there is no view to start a band on.
            if (Cache<WPF.FlowChartItems.FlowChart>.Value == null)
                return;

            // Read plainly: the source is the view or its title item, or it is the chart border's
            // child.
            if (!((e.Source != Cache<WPF.FlowChartItems.FlowChart>.Value.View) && (e.Source != Cache<WPF.FlowChartItems.FlowChart>.Value.TitleItem)) 
                || (e.Source == MainWindow.Instance.FlowChartBorder.Child))
                startPoint = e.GetPosition(Cache<WPF.FlowChartItems.FlowChart>.Value.View);
            else if (e.Source is System.Windows.Shapes.Line)
            {
                System.Windows.Shapes.Line tmpLine = (System.Windows.Shapes.Line)e.Source;
                // Only lines placed directly in the view start a band; lines inside other elements
                // do not.
                if (tmpLine.Parent == Cache<WPF.FlowChartItems.FlowChart>.Value.View)
                    startPoint = e.GetPosition(Cache<WPF.FlowChartItems.FlowChart>.Value.View);
            }
            else
                startPoint = default(Point);
            
        }

        public void Initialize(object arg)
        {
            // Tunneling preview events on the main grid see presses and moves before child
            // controls can handle them.
            MainWindow.Instance.MainGrid.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(MouseLeftButtonDown);
            MainWindow.Instance.MainGrid.PreviewMouseMove += new MouseEventHandler(PreviewMouseMove);
            MainWindow.Instance.MainGrid.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(PreviewMouseLeftButtonUp);
        }

    }
}
