using System;
using System.Runtime.CompilerServices;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal static class StringExtensions
    {
        public static bool EqualsIgnoreCase(this string input, string other)
            => string.Equals(input, other, StringComparison.OrdinalIgnoreCase);

        public static bool IsNullOrWhiteSpace(this string? input) => string.IsNullOrWhiteSpace(input);

        public static bool StartsWithI(this string input, string value) => input.StartsWith(value, StringComparison.OrdinalIgnoreCase);

        public static bool ContainsI(this string input, string value) => input.Contains(value, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Split a string using a char token into prefix and suffix substrings
        /// </summary>
        /// <param name="input"></param>
        /// <param name="delimiter">Must be a single char only</param>
        /// <returns>This supports "C# Tuple Deconstruction"</returns>
        public static Tuple<string, string> SplitAtFirst(this string input, char delimiter)
        {
            var l = input.IndexOf(delimiter);
            if (l < 0) return new Tuple<string, string>(input, string.Empty);
            return new Tuple<string, string>(input[0..l], input[(l + 1)..]);
        }
        /// <summary>
        /// Split a string using a char token into prefix and suffix substrings
        /// </summary>
        /// <param name="input"></param>
        /// <param name="delimiter">Must be a single char only</param>
        /// <returns>This supports "C# Tuple Deconstruction"</returns>
        public static Tuple<string, string> SplitAtLast(this string input, char delimiter)
        {
            var f = input.LastIndexOf(delimiter);
            if (f < 0) return new Tuple<string, string>(string.Empty, input);
            return new Tuple<string, string>(input[0..f], input[(f + 1)..]);
        }

        /// <summary>
        /// Given a string, return the text between the start and the end delimiters
        /// </summary>
        /// <param name="input">source string</param>
        /// <param name="from">target string used to find the start index</param>
        /// <param name="to">target string used to find the end index</param>
        /// <param name="start">when true, a missing leading delimiter yields an empty string; otherwise the text starts at the beginning</param>
        /// <param name="end">when true, a missing trailing delimiter yields an empty string; otherwise the text runs to the end</param>
        /// <returns></returns>
        public static string ExtractBetween(this string input, string from, string to, bool start = true, bool end = true)
        {
            int l = 0;
            while (!string.IsNullOrEmpty(input))
            {
                int f = input.IndexOf(@from, StringComparison.Ordinal);
                if (f < 0)
                {
                    if (start) return string.Empty;
                    f = 0;
                }
                else
                {
                    l = f + from.Length;
                }

                int t = input.IndexOf(to, l, StringComparison.Ordinal);

                if (t < 0)
                {
                    if (end) return string.Empty;
                    t = input.Length;
                }

                return input[l..t];
            }
            return string.Empty;
        }

        /// <summary>
        /// Check if string contains, with StringComparison type
        /// </summary>
        /// <param name="source">source string</param>
        /// <param name="sub">substring to check</param>
        /// <param name="comp">string comparison type</param>
        public static bool ContainsText(this string source, string sub, StringComparison comp)
        {
            if (source == null) return false;
            return source.IndexOf(sub, comp) >= 0;
        }
    }
}
