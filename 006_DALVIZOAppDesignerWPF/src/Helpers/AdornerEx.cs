/*
 * Snaps designer coordinates to a grid. Each coordinate is rounded to the nearest multiple of the
 * snap distance and clamped at zero, and the point overloads pack the two results into the Left
 * and Top of a Thickness.
 */
using System;
using System.Windows;

namespace DALVIZO.AppDesigner.WPF.Helpers
{
  public static class AdornerEx
  {
    public static Thickness GetSnapPosition(Point point, double snapDistance)
    {
      return GetSnapPosition(point.X, point.Y, snapDistance);
    }
    public static Thickness GetSnapPosition(double x, double y, double snapDistance)
    {
      return new Thickness
      {
        Left = GetSnapValue(x, snapDistance),
        Top = GetSnapValue(y, snapDistance),
      };
    }

    /// <summary>
    /// Math.Round rounds halves to even, so with distance 10 a value of 25 gives 2.5 → 2 → 20 and
    /// 35 gives 4 → 40. Negative results become 0, so nothing snaps above or left of the origin.
    /// </summary>
    public static double GetSnapValue(double value, double snapDisctance)
    {
      var result = Math.Round(value / snapDisctance, 0) * snapDisctance;

      if (result < 0.0)
        return 0.0;
      else
      return result;
    }
  }
}
