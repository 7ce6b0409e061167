/*
 * String extension methods. Three of them find words with the pattern \w{1,} and either return the
 * matches, return the words as an array, or count them. The other two return at most maxLength
 * characters from the end or the start of a string.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;

using GreekUtilities;

namespace AmanuensisCore
{
    public static class ExtendedStringMethods
    {
        public static MatchCollection SplitIntoWords(this string strToSplit)
        {
            // \w matches Unicode letters, digits and underscores, so Greek words count as words.
            // Any other character separates words: "ab-cd 1" gives the three matches "ab", "cd"
            // and "1".
            return Regex.Matches(strToSplit, @"\w{1,}");
        }

        public static string[] GetWordArray(this string strToSplit)
        {
            List<string> words = new List<string>();

            foreach (Match match in Regex.Matches(strToSplit, @"\w{1,}"))
            {
                words.Add(match.ToString());
            }

            return words.ToArray();
        }

        public static int CountWords(this string strToCount)
        {
            return Regex.Matches(strToCount, @"\w{1,}").Count;
        }

        public static string SubstringFromEnd(this string str, int maxLength)
        {
            // Clamping to the string's length makes an oversized maxLength return the whole
            // string. For example, "abcdef" with 3 gives "def", and with 10 gives "abcdef".
            int subLen = Math.Min(maxLength, str.Length);

            return str.Substring(str.Length - subLen, subLen);
        }

        public static string SubstringFromBegin(this string str, int maxLength)
        {
            int subLen = Math.Min(maxLength, str.Length);

            return str.Substring(0, subLen);
        }
    }
}
