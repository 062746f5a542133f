using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace SoldeVik.Common
{
    /// <summary>Extension methods for System.String class.</summary>
    public static class DEStringExtensions
    {
        /// <summary>Creates a string that repeats the <paramref name="sourceString"/> by a specified number of times.</summary>
        /// <exception cref="System.ArgumentOutOfRangeException">The <paramref name="multiplier"/> must be non-negative.</exception>
        /// <param name="sourceString">String to be multiplied.</param>
        /// <param name="multiplier">Number of times a string will be repeated.</param>
        /// <example>
        /// <code language="C#">
        /// var newString = "xTools".Multiply(3);
        /// </code>
        /// <para>In the above example, <c >newString</c> is assigned with a string "xToolsxToolsxTools".</para>
        /// </example>
        /// <returns>A string that repeats the <paramref name="sourceString"/> by the specified number of times.</returns>
        public static string Multiply(this string sourceString, int multiplier)
        {
            if (sourceString == null)
                throw new ArgumentNullException(nameof(sourceString));

            if (multiplier < 0)
                throw new ArgumentOutOfRangeException(nameof(multiplier),
                    "The multiplier must be non-negative.");

            var sb = new StringBuilder(sourceString.Length * multiplier);

            for (var i = 0; i < multiplier; i++)
                sb.Append(sourceString);

            return sb.ToString();
        }

        /// <summary>Creates a string for xml tree that repeats the <paramref name="indentString"/> by a specified number of times.
        /// All lines ofthe <paramref name="originString"/> are indented by the string.</summary>
        /// <exception cref="System.ArgumentOutOfRangeException">The <paramref name="indent"/> must be positive.</exception>
        /// <exception cref="System.ArgumentNullException">The <paramref name="indentString"/>cannot be a null reference (Nothing in Visual Basic) when creating a string.</exception>
        /// <param name="originString">String to be analyzed and indented.</param>
        /// <param name="indentString">String to prepend the <paramref name="originString"/> by.</param>
        /// <param name="indent">The number of times the <paramref name="indentString"/> is repeated.</param>
        /// <param name="exceptFirstLine">Indicates whether to indent the first line of the <paramref name="originString"/>.</param>
        /// <example>
        /// <code language="C#">
        /// var originString = 
        ///     "<dwg_file>" + Environment.NewLine +
        ///     "  <dwg_header>" + Environment.NewLine +
        ///     "      <Standard_Version>9 TW</Standard_Version>" + Environment.NewLine +
        ///     "  <dwg_header>" + Environment.NewLine +
        ///     "  <dwg_contents>" + Environment.NewLine +
        ///     "     <type>" + Environment.NewLine +
        ///     "<dwg_file>";
        /// var newString =
        ///     "\t\t<dwg_file>"   +  Environment.NewLine +
        ///     "\t\t\t<dwg_header>" + Environment.NewLine +
        ///     "\t\t\t\t<Standard_Version>9 TW</Standard_Version>" + Environment.NewLine +
        ///     "\t\t\t<dwg_header>" +  Environment.NewLine +
        ///     "\t\t\t<dwg_contents>" + Environment.NewLine +
        ///     "\t\t\t\t<type>" + Environment.NewLine +
        ///     "\t\t<dwg_file>";
        /// Console.WriteLine(originString.WithIndent("\t", 2, true));
        /// </code>
        /// <para>In the above example, originString is indented by 2 tabs with exception for the first line.
        /// The result is assigned to <c >newString</c>.</para>
        /// </example>
        /// <returns>A string for xml tree that repeats the <paramref name="indentString"/> by the specified number of times.
        /// All lines of the <paramref name="originString"/> are indented by the string</returns>
        public static string WithIndent(this string originString, string indentString = "\t", int indent = 1, bool exceptFirstLine = false)
        {
            if (indentString == null)
                throw new ArgumentNullException(nameof(indentString));
            if (indent < 1)
                throw new ArgumentOutOfRangeException(nameof(indent),
                    "The multiplier must be non-negative.");

            // Construct a concatenated indentString for shorten the execution time.
            indentString = indentString.Multiply(indent);

            if (originString == null) return indentString;

            var sb = new StringBuilder();
            var splits = originString.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
            Boolean isFirstLine = true;
            for (var i = 0; i < splits.Length; i++)
            {
                var line = splits[i];
                sb.Append((isFirstLine && exceptFirstLine ? string.Empty : indentString) + line);

                if (isFirstLine)
                    isFirstLine = false;

                if (i < splits.Length - 1)
                    sb.Append("\r\n");
            }

            return sb.ToString();
        }

        /// <summary>Indicates whether the <paramref name="str"/> is null or an System.String.Empty string("").</summary>
        /// <param name="str">A input string.</param>
        /// <returns>True if the <paramref name="str"/> is null or an System.String.Empty string(""); otherwise, false.</returns>
        public static bool IsNullOrEmpty(this string str)
            => str == null || str.Equals(string.Empty);

        /// <summary>Indicates whether the <paramref name="str"/> is null or an System.String.Empty string("") or consists only of white-space characters.</summary>
        /// <param name="str">A input string.</param>
        /// <returns>True if the <paramref name="str"/> is null or an System.String.Empty string("") or consists only of white-space characters.; otherwise, false.</returns>
        public static bool IsNullOrWhitespace(this string str)
            => string.IsNullOrWhiteSpace(str) || str.Equals(string.Empty);

        /// <summary>Replaces each format item in a specified <paramref name="formatString"/> with the text equivalent of the corresponding object's value.</summary>
        /// <param name="formatString">A composite format string.</param>
        /// <param name="args">An object array that contains zero or more objects to format.</param>
        /// <returns>A copy of <paramref name="formatString"/> in which the format items have been replaced by the System.String equivalent of the corresponding instances of Object in args.
        /// -or- A copy of <paramref name="formatString"/> if args is an empty array.</returns>
        public static string Format(this string formatString, params object[] args) =>
            string.IsNullOrEmpty(formatString) ? null :
            string.Format(formatString, args);

        /// <summary>Replaces each format item in a specified <paramref name="formatString"/> with the text equivalent of the corresponding object's value.</summary>
        /// <param name="formatString">A composite format string.</param>
        /// <param name="formatProvider">An object that supplies culture-specific formatting information.</param>
        /// <param name="args">An object array that contains zero or more objects to format.</param>
        /// <returns>A copy of <paramref name="formatString"/> in which the format items have been replaced by the System.String equivalent of the corresponding instances of Object in args.
        /// -or- A copy of <paramref name="formatString"/> if args is an empty array.</returns>
        public static string Format(this string formatString, IFormatProvider formatProvider, params object[] args)
        {
            if (formatProvider == null)
                throw new ArgumentNullException(nameof(formatProvider));
            return string.IsNullOrEmpty(formatString) ? null :
                string.Format(formatProvider, formatString, args);
        }

        /// <summary>Concatenates the members of a collection, using the specified <paramref name="separator"/> between each member.</summary>
        /// <exception cref="System.ArgumentNullException">The enumerable is null.</exception>
        /// <param name="enumerable">A collection that contains the strings to concatenate.</param>
        /// <param name="separator">he string to use as a separator. separator is included in the returned string only if value has more than one element.</param>
        /// <example>
        /// <code language="C#">
        /// var enumerable = ["a", "b", "c"];
        /// var newString = enumerable.ToString(", ");
        /// </code>
        /// <para>In the above example, <c >newString</c> is assigned with a string "a, b, c".</para>
        /// </example>
        /// <returns> A string that consists of the elements of value delimited by the separator string. -or- System.String.Empty if value has zero elements.</returns>
        public static string ToString<T> (this IEnumerable<T> enumerable, string separator)
        {
            if (enumerable == null)
                throw new ArgumentNullException(nameof(enumerable));
            return string.Join(separator, enumerable);
        }

        /// <summary>Converts a collection to a concatenated string with "{key}{keyToValueDelimiter}{value}{pairsDelimiter}" format.</summary>
        /// <param name="dictionary">A collection that contains pairs of key and value.</param>
        /// <param name="keyToValueDelimiter">Default value is "\t".</param>
        /// <param name="pairsDelimiter"> Default value is "\r\n".</param>
        /// <example>
        /// <code language="C#">
        /// var dict = new Dictionary{string, string}{
        ///     {"name", "Joe"},
        ///     {"age", "30"},
        ///     {"gender", "male"}
        /// };
        /// var newString = dict.ToString();
        /// </code>
        /// <para>In the above example, <c >newString</c> is assigned with a string "name\tJoe\r\nage\t30\r\ngender\tmale".</para>
        /// </example>
        /// <returns>A concatenated string that consists of the elements of value delimited by the delimiters. -or- null if the <paramref name="dictionary"/> is null.</returns>
        public static string ToString<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, string keyToValueDelimiter = "\t", string pairsDelimiter = "\r\n")
        {
            if (dictionary == null)
                return null;

            return string.Join(pairsDelimiter, dictionary.Select(p => $"{p.Key}{keyToValueDelimiter}{p.Value}"));
        }

        /// <summary>
        /// Bitwise exclusive OR the <paramref name="str"/> with <paramref name="otherStr"/> using the <paramref name="encoding"/>.
        /// </summary>
        /// <param name="str">A input string to encode by bitwise operation.</param>
        /// <param name="otherStr">A input string to encode <paramref name="str"/> by bitwise operation.</param>
        /// <param name="encoding">（Optional)encoding.</param>
        /// <remarks>
        /// The length of two strings could be different.
        /// The <paramref name="otherStr"/> is repeated cyclically over the whole length of the <paramref name="str"/>.
        /// </remarks>
        public static string Xor(this string str, string otherStr, Encoding encoding = null)
        {
            if (str == null)
                throw new ArgumentNullException(nameof(str));

            if (otherStr == null)
                throw new ArgumentNullException(nameof(otherStr));

            if (encoding == null)
                encoding = Encoding.UTF8;
            var targetBytes = encoding.GetBytes(str);
            var otherTargetBytes = encoding.GetBytes(otherStr);

            int otherIndex = 0;

            var resultBytes = new List<byte>(targetBytes.Length);
            foreach (var targetByte in targetBytes)
            {
                resultBytes.Add((byte)(targetByte ^ otherTargetBytes[otherIndex]));
                if ((otherIndex = otherIndex + 1) == otherTargetBytes.Length)
                    otherIndex = 0;
            }

            return encoding.GetString(resultBytes.ToArray(), 0, resultBytes.Count);
        }

        /// <summary>Removes a specified concatenation of characters from the beginning of an original string.</summary>
        /// <param name="str">A input string.</param>
        /// <param name="prefix">A character string that will be removed from the current string if there is a match.
        /// If the character string matches more then once, only the first is removed.</param>
        /// <returns>The original string minus the prefix.</returns>
        public static string TrimStart(this string str, string prefix)
        {
            if (str == null)
                throw new ArgumentNullException(nameof(str));

            return str.StartsWith(prefix) ? str.Remove(0, prefix.Length) : str;
        }

        /// <summary>Removes a specified concatenation of characters from the end of an original string.</summary>
        /// <param name="str">A input string.</param>
        /// <param name="postfix">A character string that will be removed from the current string if there is a match.
        /// If the character string matches more then once, only the last is removed.</param>
        /// <returns>The original string minus the postfix.</returns>
        public static string TrimEnd(this string str, string postfix)
        {
            if (str == null)
                throw new ArgumentNullException(nameof(str));

            return str.EndsWith(postfix) ? str.Remove(str.Length - postfix.Length, postfix.Length) : str;
        }
    }
}
