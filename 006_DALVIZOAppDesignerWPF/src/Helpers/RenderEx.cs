/*
 * Provides one shared drop-shadow effect for designer elements and a parser for double values that
 * falls back to a default.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;
using DALVIZO.AppDesigner.Contracts.DataTypes;

namespace DALVIZO.AppDesigner.WPF.Helpers
{
  public static class RenderEx
  {
    private const string _UpperCharacters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
    private static readonly char[] _ValueSplitter = new char[] { ',' };

    /// <summary>
    /// A single DropShadowEffect instance is handed to every caller. The private setter stops the
    /// instance from being replaced, but its properties can still be changed.
    /// </summary>
    public static DropShadowEffect ShadowEffect { get; private set; } = new DropShadowEffect() {
        ShadowDepth = 4,
        Color = Colors.Black,
        Opacity = 0.5,
        BlurRadius = 4
      };

    /// <summary>
    /// Returns defaultValue when parsing fails, including for null or empty input. Parsing uses the
    /// current culture's number format.
    /// </summary>
    public static double GetDouble(string value, double defaultValue)
    {
      var result = 0.0;
      if (double.TryParse(value, out result))
        return result;
      else
        return defaultValue;
    }
  }
}
