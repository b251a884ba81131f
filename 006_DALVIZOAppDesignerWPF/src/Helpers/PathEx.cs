/*
 * Builds a relative path from a start directory to a destination path. It compares the
 * separator-split segments of both case-insensitively, emits "..\" for each start segment past the
 * common prefix, then appends the remaining destination segments.
 */
using System;
using System.IO;
using System.Text;

namespace DALVIZO.AppDesigner.WPF.Helpers
{
  public static class PathEx
  {
    public static string GetRelativePath(string startPath, string destinationPath)
    {
      if (String.IsNullOrEmpty(startPath))
      {
        return destinationPath;
      }

      // Only the start path is made absolute and trimmed. The destination is split as given, so it
      // must already be in the same absolute form for a common prefix to be found.
      var startParts = Path.GetFullPath(startPath).Trim(Path.DirectorySeparatorChar).Split(Path.DirectorySeparatorChar);
      var destinationParts = destinationPath.Split(Path.DirectorySeparatorChar);

      var length = 0;

      while (length < startParts.Length && length < destinationParts.Length && startParts[length].Equals(destinationParts[length], StringComparison.OrdinalIgnoreCase))
      {
        length++;
      }

      // When no leading segment is shared, for example with different drives, the destination is
      // returned unchanged.
      if (length == 0)
      {
        return destinationPath;
      }

      // Example: start C:\A\B and destination C:\A\C\f.txt share C: and A, giving ".\..\C\f.txt".
      // The trailing backslash is removed unless nothing was appended.
      var stringBuilder = new StringBuilder(".\\");

      for (var index = length; index < startParts.Length; index++)
      {
        stringBuilder.Append(@"..\");
      }

      for (var index = length; index < destinationParts.Length; index++)
      {
        stringBuilder.Append(destinationParts[index] + @"\");
      }

      if (stringBuilder.ToString() != ".\\") stringBuilder.Length--;

      return stringBuilder.ToString();
    }
  }
}
