/*
 * Snaps coordinates to a 10-unit grid, or rounds them to whole units.
 */
using System;
using System.Windows;

namespace DALVIZO.AppDesigner.WPF.Extensions
{
    internal static class PointExtensions
    {
        public static Point ToSnapPoint(this Point value)
        {
            return (new Point { X = GetSnapValue(value.X), Y = GetSnapValue(value.Y) });
        }

        public static Point ToSnapPoint(double x, double y)
        {
            return (new Point { X = GetSnapValue(x), Y = GetSnapValue(y) });
        }

        public static Point ToRoundedPoint(double x, double y)
        {
            return(new Point { X = Math.Round(x, 0), Y = Math.Round(y, 0) });
        }

        private static double GetSnapValue(double value)
        {
            // Math.Round defaults to rounding midpoints to even, so 15 snaps to 20 and 25 also
            // snaps to 20.
            return(Math.Round(value / 10D, 0) * 10D);
        }
    }
}
