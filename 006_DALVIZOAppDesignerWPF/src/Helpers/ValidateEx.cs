/*
 * Checks designer names against fixed ASCII character sets. A name must start with a letter. The
 * other checks scan every character against the set for their kind of name, which is letters,
 * digits and underscore, with code step type names also allowing a dot.
 */
namespace DALVIZO.AppDesigner.WPF.Helpers
{
  public static class ValidateEx
  {
    static string _LegalFirstChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
    static string _LegalFlowStepChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789_";
    static string _LegalCodeStepChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789_.";
    static string _LegalStepCustomNameChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789_";
    static string _LegalPinNameChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789_";

    /// <summary>
    /// Only the first character is checked, and it must be an ASCII letter, so a leading digit
    /// fails. An empty string throws IndexOutOfRangeException at value[0].
    /// </summary>
    internal static bool StartsWithAlphanumric(string value)
    {
      var firstChar = value[0].ToString();

      if (_LegalFirstChars.Contains(firstChar))
        return true;
      else
        return false;
    }

    /// <summary>
    /// An empty string returns true, since no character is scanned.
    /// </summary>
    internal static bool FlowStepTypeNameContainsLegalChars(string value)
    {
      foreach (var ch in value)
      {
        if (!_LegalFlowStepChars.Contains(ch.ToString()))
          return false;
      }

      return true;
    }

    /// <summary>
    /// This is the same scan as the flow step check, but the set also contains '.', so "A.B_1"
    /// passes here and fails there.
    /// </summary>
    internal static bool CodeStepTypeNameContainsLegalChars(string value)
    {
      foreach (var ch in value)
      {
        if (!_LegalCodeStepChars.Contains(ch.ToString()))
          return false;
      }

      return true;
    }

    internal static bool StepCustomNameContainsLegalChars(string value)
    {
      foreach (var ch in value)
      {
        if (!_LegalStepCustomNameChars.Contains(ch.ToString()))
          return false;
      }

      return true;
    }

    internal static bool PinNameContainsLegalChars(string value)
    {
      foreach (var ch in value)
      {
        if (!_LegalPinNameChars.Contains(ch.ToString()))
          return false;
      }

      return true;
    }
  }
}
