/*
 * Counts non-overlapping occurrences of a substring: each search resumes after the previous hit,
 * so 'aaaa' contains 'aa' twice.
 */
#nullable enable

#pragma warning disable CS8618, IDE1006, CA1822

using System;


namespace AmanuensisCore
{
    public static class StringExtensions
    {
        public static int Count(this string input, string substr) 
        {
            int index = input.IndexOf(substr);
            int count = 0;
            while (index >= 0)
            {
                index = input.IndexOf(substr, index + substr.Length);
                count += 1;
            }
            return count;
        }
    }
}
