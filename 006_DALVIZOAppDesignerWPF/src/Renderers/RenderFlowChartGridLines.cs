/*
 * Draws a faint dashed blue grid over the flow chart's view panel, with a line every 10 units in
 * each direction, then passes the chart on through Out. The lines are inserted at the front of the
 * panel's children, so they sit beneath the items already there.
 */
namespace DALVIZO.AppDesigner.WPF.Renderers
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using WPF.FlowChartItems;


    public class RenderFlowChartGridLines
    {
        #region init

        /// <summary>
        /// Static dash pattern shared by every grid line from every instance.
        /// </summary>
        private static DoubleCollection _StrokeDashArray = new DoubleCollection {3, 4, 3, 0};

        #endregion

        #region methods

        public void In(FlowChart flowChart)
        {
            #region main function           

            flowChart.View.UpdateLayout(); //required because panel is not up-to-date
            Size size = flowChart.View.RenderSize;
            Line gridLine;

            // The variable named top steps the X position of the vertical lines. With a width of
            // 35 they land at 10, 20 and 30, and because the test uses <=, a width of 40 also gets
            // a line at 40.
            for (Int32 top = 10; top <= size.Width; top += 10)
            {
                gridLine = new Line
                {
                    Stroke = Brushes.Blue,
                    StrokeDashArray = _StrokeDashArray,
                    StrokeThickness = 1,
                    X1 = top,
                    X2 = top,
                    Y1 = 0,
                    Y2 = size.Height,
                    HorizontalAlignment = HorizontalAlignment.Left,
                    VerticalAlignment = VerticalAlignment.Top,
                    Opacity = 0.1
                };

                flowChart.View.Children.Insert(0, gridLine);
            }

            // Horizontal lines stop with <, so a height of 20 gets only the line at 10.
            for (Int32 left = 10; left < size.Height; left += 10)
            {
                gridLine = new Line
                {
                    Stroke = Brushes.Blue,
                    StrokeDashArray = _StrokeDashArray,
                    StrokeThickness = 1,
                    X1 = 0,
                    X2 = size.Width,
                    Y1 = left,
                    Y2 = left,
                    HorizontalAlignment = HorizontalAlignment.Left,
                    VerticalAlignment = VerticalAlignment.Top,
                    Opacity = 0.1
                };

                flowChart.View.Children.Insert(0, gridLine);
            }
            
            this.Out(flowChart);

            #endregion
        }

        #endregion


        #region events

        public event Action<FlowChart> Out;

        #endregion
    }
}
