/*
 * Builds display strings: it escapes underscores for menu headers and splits capitalized words
 * with spaces.
 */
using System;
using System.Collections.Generic;

namespace DALVIZO.AppDesigner.WPF.Extensions
{
    public static class StringExtensions
    {
        private const string _UpperCharacters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

        /// <summary>
        /// WPF reads "__" in a header as a literal underscore rather than as an access-key marker.
        /// </summary>
        public static string ToContextMenuString(this string s)
        {
            return (s.Replace("_", "__"));
        }

        /// <summary>
        /// Only the letters A to Z count as capitals, and a capital right after the last recorded
        /// index gets no space. Examples: "MyValueName" gives "My Value Name", "myValue" gives "my
        /// Value", and "ABc" stays unchanged.
        /// </summary>
        public static string ToCamelCaseString(this string s)
        {
            List<char> chars = new List<char>(s.ToCharArray());

            List<int> indexes = new List<int>();
            indexes.Add(0);

            for(int i = 1; i < chars.Count; i++)
            {
                if(_UpperCharacters.Contains(chars[i].ToString()))
                {
                    if (i != (indexes[indexes.Count - 1] + 1)) indexes.Add(i);
                }
            }

            // Drops the index-0 placeholder, which only served the adjacency test, so no space is
            // added at the start.
            indexes.RemoveAt(0);

            if (indexes.Count == 0) return (s);

            // Inserting from the back keeps the earlier indexes valid.
            for (int i = (indexes.Count - 1); i >= 0; i--)
            {
                chars.Insert(indexes[i], ' ');
            }

            string result = string.Empty;

            foreach (char character in chars)
            {
                result += character.ToString();
            }

            return(result);
        }
    }
}
