/*
 * Computes geometry for pins drawn on the flow chart itself: the point where a wire meets a flow
 * pin's square icon, and the conversion of a dragged caption's margin back into an offset for
 * storing. Both read the current IconBorder margin and size, so they follow the on-screen layout
 * rather than the stored model position.
 */
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Enumerators;
using DALVIZO.AppDesigner.WPF.FlowChartItems;
using System;
using System.Windows;

namespace DALVIZO.AppDesigner.WPF.Extensions
{
    internal static class FlowChartFlowPinItemExtensions
    {
        /// <summary>
        /// Converts the radians returned by Math.Atan2 into degrees.
        /// </summary>
        private static double _AngleMultiplicator = 180 / Math.PI;
        /// <summary>
        /// Undoes ToFlowPinCaptionMargin only while IconBorder is PinSize square and
        /// LayoutEx.PinCaptionOffset equals this value.
        /// </summary>
        private static double _CaptionOffset = 5;

        /// <summary>
        /// Returns the midpoint of the icon side that faces point, choosing the side by 90° sectors
        /// of the angle around the icon center. WPF's y axis grows downward, so an angle of 90
        /// means point lies below. Example for an input pin: a point directly to the right gives an
        /// angle of 0 and the right-side midpoint.
        /// </summary>
        internal static Point ToFlowPinEdgePoint(this FlowChartFlowPinItem item, Point point)
        {
            // Width is used for both axes, which assumes the icon is square.
            double size = item.IconBorder.Width;

            switch (item.PinItem.Direction)
            {
                case Directions.In:
                    var leftPoint = new Point
                    {
                        X = item.IconBorder.Margin.Left + size / 2,
                        Y = item.IconBorder.Margin.Top + size / 2
                    };

                    double deltaXLeftSide = point.X - leftPoint.X;
                    double deltaYLeftSide = point.Y - leftPoint.Y;

                    double atanLeftSide = Math.Atan2(deltaYLeftSide, deltaXLeftSide);
                    double angleLeftSide = atanLeftSide * _AngleMultiplicator;

                    if (angleLeftSide > 135) leftPoint.X -= size / 2;
                    else if (angleLeftSide > 45) leftPoint.Y += size / 2;
                    else if (angleLeftSide > -45) leftPoint.X += size / 2;
                    else if (angleLeftSide >= -135) leftPoint.Y -= size / 2;
                    else leftPoint.X -= size / 2;

                    return(leftPoint);

                case Directions.Out:
                    var rightPoint = new Point
                    {
                        X = item.IconBorder.Margin.Left + size / 2,
                        Y = item.IconBorder.Margin.Top + size / 2
                    };

                    // The vector is reversed here (center minus point), which shifts the angle by
                    // 180°. The mirrored adjustments below therefore pick the same facing side as
                    // the In branch; for example, a point to the right gives 180 and X += size/2.
                    double deltaXRightSide = rightPoint.X - point.X;
                    double deltaYRightSide = rightPoint.Y - point.Y;

                    double atanRightSide = Math.Atan2(deltaYRightSide, deltaXRightSide);
                    double angleRightSide = atanRightSide * _AngleMultiplicator;

                    if (angleRightSide > 135) rightPoint.X += size / 2;
                    else if (angleRightSide > 45) rightPoint.Y -= size / 2;
                    else if (angleRightSide > -45) rightPoint.X -= size / 2;
                    else if (angleRightSide >= -135) rightPoint.Y += size / 2;
                    else rightPoint.X += size / 2;

                    return(rightPoint);

                default:
                    throw(new NotSupportedException());
            }
        }

        /// <summary>
        /// Returns the stored offset, inverting ToFlowPinCaptionMargin: the icon's left and half
        /// its width are subtracted and half the caption width is added back. The top drops the
        /// icon's top, its height and the caption gap. Fractions are truncated by the casts.
        /// </summary>
        internal static AppRelativePosition ToFlowPinCaptionRelativePosition(this FlowChartFlowPinItem item)
        {
            AppRelativePosition result = new AppRelativePosition();


            result.Left = 
                (int)(item.CaptionTextBlock.Margin.Left 
                - item.IconBorder.Margin.Left 
                - (item.IconBorder.Width / 2) 
                + item.CaptionTextBlock.ActualWidth / 2);

            result.Top = (int)(item.CaptionTextBlock.Margin.Top - item.IconBorder.Margin.Top - item.IconBorder.Height - _CaptionOffset);

            return (result);
        }
    }
}
