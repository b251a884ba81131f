/*
 * Parses and formats the comma-separated "a,b" strings that hold designer positions and sizes. The
 * parsing methods split on a comma and use defaults for missing or non-numeric parts. The
 * formatting methods write the same "a,b" shape back, and edge positions are prefixed with the
 * edge name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DALVIZO.AppDesigner.Contracts.Enumerators;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using static DALVIZO.AppDesigner.WPF.Helpers.DesignAttributeEx;

namespace DALVIZO.AppDesigner.WPF.Helpers
{
  public static class DesignAttributeEx
  {
    private static char[] _ValueSplitter = new char[] { ',' };

    /// <summary>
    /// Formats each absolute position as "Left,Top", keeping the input order. An empty list gives
    /// an empty list.
    /// </summary>
    internal static IList<string> GetPointStrings(IList<AppAbsolutePosition> pointPositions)
    {
      var pointStrings = new List<string>();
      foreach (var pointPosition in pointPositions)
      {
        pointStrings.Add(GetPositionString(pointPosition));
      }
      return pointStrings;
    }

    /// <summary>
    /// Without a comma the position keeps its default values. Only the first two parts are read, so
    /// "3,4,5" gives 3,4, and a non-numeric part becomes 0. A null value throws at Contains.
    /// </summary>
    internal static AppAbsolutePosition GetAbsolutePosition(this string value)
    {
      var position = new AppAbsolutePosition();

      if (value.Contains(","))
      {
        var parts = value.Split(_ValueSplitter);
        position.Left = GetInt(parts[0], 0);
        position.Top = GetInt(parts[1], 0);
      }

      return position;
    }

    internal static AppRelativePosition GetRelativePosition(this string s)
    {
      var note = new AppRelativePosition();
      if (s.Contains(","))
      {
        var parts = s.Split(_ValueSplitter);
        note.Left = GetInt(parts[0], 0);
        note.Top = GetInt(parts[1], 0);
      }
      return note;
    }

    /// <summary>
    /// Width defaults to 80 and height to 40. "120,x" gives 120 by 40, "120" gives 120 by 40, and
    /// an empty string gives 80 by 40. A null value throws at Contains before the empty check is
    /// reached.
    /// </summary>
    internal static AppSize GetSize(this string value)
    {
      var size = new AppSize();
      if (value.Contains(","))
      {
        var parts = value.Split(_ValueSplitter);
        size.Width = GetInt(parts[0], 80);
        size.Height = GetInt(parts[1], 40);
      }
      else if (!String.IsNullOrEmpty(value))
      {
        size.Width = GetInt(value, 80);
        size.Height = 40;
      }
      else
      {
        size.Width = 80;
        size.Height = 40;
      }
      return size;
    }

    /// <summary>
    /// Tries to parse an integer.  Can handle both positive and negative values.
    /// </summary>
    /// <param name="value">The string value to parse</param>
    /// <param name="defaultValue">The value to return if we can't parse</param>
    /// <returns></returns>
    public static int GetInt(string value, int defaultValue)
    {
      var result = 0;
      // Any failed parse, including null, empty or out-of-range input, returns defaultValue
      // instead of throwing.
      if (Int32.TryParse(value, out result))
        return result;
      else
        return defaultValue;
    }

    internal static string GetPositionString(AppAbsolutePosition absolutePosition)
    {
      return absolutePosition.Left + "," + absolutePosition.Top;
    }

    /// <summary>
    /// Produces "EdgeName,Offset", so LeftEdge at offset 40 gives "LeftEdge,40";
    /// PinHelperEx.GetEdgePosition reads this shape back. An edge outside the four named ones
    /// throws NotSupportedException.
    /// </summary>
    internal static string GetPositionString(AppEdgePosition edgePosition)
    {
      switch (edgePosition.Edge)
      {
        case PinEdges.BottomEdge: return "BottomEdge," + edgePosition.Offset;
        case PinEdges.LeftEdge: return "LeftEdge," + edgePosition.Offset;
        case PinEdges.TopEdge: return "TopEdge," + edgePosition.Offset;
        case PinEdges.RightEdge: return "RightEdge," + edgePosition.Offset;
        default: throw new NotSupportedException();
      }
    }

    internal static string GetPositionString(AppRelativePosition relativePosition)
    {
      return relativePosition.Left + "," + relativePosition.Top;
    }
    
    internal static string GetSizeString(AppSize size)
    {
      return size.Width + "," + size.Height;
    }
  }
}
