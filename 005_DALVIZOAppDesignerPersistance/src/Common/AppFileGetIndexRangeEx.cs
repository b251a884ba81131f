/*
 * Finds the line span of a brace-delimited block in an AppFile's Content for a given header line.
 * The start is the header line itself when its text, with the header prefix removed, ends or
 * begins with "{"; otherwise it is the first following non-blank line, and only if that line
 * begins with "{". The end is found by counting braces from the start line until the running depth
 * returns to zero. Either position is -1 when it cannot be found.
 */
using System;
using DALVIZO.AppDesigner.Contracts.Common;
using DALVIZO.AppDesigner.Contracts.DataTypes;

namespace DALVIZO.AppDesigner.Persistance.Common
{
    public static class AppFileGetIndexRangeEx
    {
        #region public static Methods
        /// <summary>
        /// These wrappers only supply a fixed header prefix for GetIndexRange.
        /// </summary>
        public static AppIndexRange ByAppSettings(this AppFile appFile, int index)
        {
            return GetIndexRange(appFile, index, "$App Settings");
        }

        public static AppIndexRange ByAppGlobalStepDefinitions(this AppFile appFile, int index)
        {
            return GetIndexRange(appFile, index, "$App GlobalStepDefinitions");
        }

        public static AppIndexRange ByCodeGeneration(this AppFile appFile, int index)
        {
            return GetIndexRange(appFile, index, "$CodeGeneration");
        }

        /// <summary>
        /// EndIndex is searched for only after a start is found; otherwise it is left as
        /// AppIndexRange initializes it.
        /// </summary>
        public static AppIndexRange GetIndexRange(AppFile appFile, int index, string prefixToIgnore)
        {
            AppIndexRange result = new AppIndexRange();

            result.StartIndex = GetIndexRangeStart(appFile, index, prefixToIgnore);
            if (result.StartIndex != -1)
                result.EndIndex = GetIndexRangeEnd(appFile, result.StartIndex);

            return result;
        }
        #endregion

        #region Methods
        private static int GetIndexRangeStart(AppFile appFile, int index, string prefixToIgnore)
        {
            string item;
            if (string.IsNullOrEmpty(prefixToIgnore))
                item = appFile.Content[index].TrimEnd();
            else
                item = appFile.Content[index].Trim().Replace(prefixToIgnore, string.Empty).Trim();

            // Example: "$Flow Main {" with prefix "$Flow Main" leaves "{", so the header line is
            // the start. "$App Settings" alone leaves "", so the following lines are searched.
            if (item.EndsWith("{", StringComparison.OrdinalIgnoreCase))
                return index;

            if (item.StartsWith("{", StringComparison.OrdinalIgnoreCase))
                return index;

            index++;

            while (index < appFile.Content.Count)
            {
                item = appFile.Content[index].TrimStart();
                if (item.StartsWith("{", StringComparison.OrdinalIgnoreCase))
                    return index;
                else
                {
                    // Blank lines between the header and the brace are skipped, but any other text
                    // means the header has no block.
                    if (string.IsNullOrWhiteSpace(item))
                        index++;
                    else
                        return -1;
                }
            }

            return -1;
        }

        /// <summary>
        /// Adds one for each "{" and subtracts one for each "}" on each line, including braces
        /// inside quoted values. "$Step X { A = \"1\" }" nets zero and ends on its own line.
        /// Unbalanced braces give -1.
        /// </summary>
        public static int GetIndexRangeEnd(this AppFile appFile, int index)
        {
            int depth = 0;

            while (index < appFile.Content.Count)
            {
                depth += StringEx.CountPattern(appFile.Content[index], '{');
                depth -= StringEx.CountPattern(appFile.Content[index], '}');

                if (depth == 0)
                    return index;

                index ++;
            }

            return -1;
        }
        #endregion
    }
}
