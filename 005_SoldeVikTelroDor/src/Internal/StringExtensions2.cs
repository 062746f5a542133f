/*
 * Provides stateless string helpers: repetition, per-line indentation, format calls that tolerate
 * an empty format, joining of sequences and dictionaries, XOR of encoded bytes against a repeating
 * key, and removal of a prefix or suffix. WithIndent builds its indent unit with Repeat, and
 * ToDelimitedString renders each pair and then joins the pairs through JoinWith.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SoldeVik.TelroDor.Internal
{
    internal static class StringExtensions2
    {
        /// <summary>
        /// Repeats the string the specified number of times
        /// </summary>
        public static string Repeat(this string @this, int i)
        {
            if (@this == null) throw new ArgumentNullException("this");
            if (i < 0) throw new ArgumentException("否", "i");

            // The capacity is set to the final length. For example, "ab" repeated 3 times gives 6
            // characters, "ababab", and a count of zero gives an empty string.
            var sb = new StringBuilder(@this.Length * i);
            for (int j = 0; j < i; j++)
                sb.Append(@this);
            return sb.ToString();
        }

        /// <summary>
        /// Indent each line with the specified amount of characters. Default is a single tab
        /// </summary>
        public static string WithIndent(this string @this, string indentString = "\t", int indentCount = 1, bool indentFirstLine = false)
        {
            if (indentString == null) throw new ArgumentNullException(nameof(indentString));
            if (indentCount < 1) throw new ArgumentException("Indent count must be at least one.", nameof(indentCount));

            // The indent unit is indentString repeated indentCount times, so two spaces with a
            // count of 2 becomes four spaces.
            indentString = indentString.Repeat(indentCount);

            // A null input returns just the indent unit, with no line content.
            if (@this == null) return indentString;

            StringBuilder result = new StringBuilder();

            bool append = false;

            // Both CRLF and LF count as line breaks, but lines are always rejoined with CRLF.
            // Empty parts are kept, so a trailing newline produces a final line that holds only
            // the indent.
            string[] lines = @this.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);
            for (int i = 0; i < lines.Length; i++)
            {
                if (append) result.Append("\r\n");
                // The append flag is false only for the first line, and that line skips the indent
                // when indentFirstLine is true. For example, "a\nb" becomes "\ta\r\n\tb" by
                // default, and "a\r\n\tb" with indentFirstLine set.
                result.Append(string.Format("{0}{1}", (!append && indentFirstLine ? string.Empty : indentString), lines[i]));

                append = true;
            }

            return result.ToString();
        }

        public static bool IsEmptyOrContains(this string @this) => String.IsNullOrEmpty(@this) || @this == string.Empty;

        public static bool IsBlankOrContains(this string @this) => String.IsNullOrWhiteSpace(@this) || @this == string.Empty;

        /// <summary>
        /// Safe string formatting.
        /// </summary>
        /// <param name="this">The current string</param>
        /// <param name="args">The format arguments</param>
        public static string FormatOrNull(this string @this, params object[] args)
        {
            // A null or empty format returns null instead of being passed to String.Format.
            if (string.IsNullOrEmpty(@this)) return null;
            return String.Format(@this, args);
        }

        /// <summary>
        /// Safe string formatting.
        /// </summary>
        /// <param name="this">The current string</param>
        /// <param name="args">The format arguments</param>
        public static string FormatWithProvider(this string @this, IFormatProvider provider, params object[] args)
        {
            // The provider is checked before the format, so a null provider throws even when the
            // format is empty.
            if (provider == null) throw new ArgumentNullException("provider");

            if (string.IsNullOrEmpty(@this)) return null;
            return String.Format(provider, @this, args);
        }

        /// <summary>
        /// Concats all elements of an <see cref="IEnumerable{T}"/>, using the specified <paramref name="joinString"/>.
        /// </summary>
        public static string JoinWith<T>(this IEnumerable<T> @this, string joinString)
        {
            if (@this == null) throw new ArgumentNullException(nameof(@this));

            return String.Join(joinString, @this);
        }

        public static string ToDelimitedString<T1, T2>(this IDictionary<T1, T2> @this, string keyValueJoinString = "\t", string joinString = "\r\n")
        {
            if (@this == null) return null;

            // Each pair becomes key, separator, value, in the dictionary's enumeration order. For
            // example, {a:1, b:2} gives "a\t1\r\nb\t2". A null dictionary returns null, whereas
            // JoinWith throws on null.
            return @this.Select(x => $"{x.Key}{keyValueJoinString}{x.Value}").JoinWith(joinString);
        }

        /// <summary>
        /// XORs the bytes of the string with the repeated bytes of the key string
        /// </summary>
        /// <param name="this">String to perform function on</param>
        /// <param name="str">The key string</param>
        /// <param name="Encoding">Use custom Encoding</param>
        public static string XorBytes(this string @this, string str, System.Text.Encoding Encoding = null)
        {
            if (@this == null) throw new ArgumentNullException(nameof(@this));
            if (str == null) throw new ArgumentNullException(nameof(str));

            if (Encoding == null)
                Encoding = System.Text.Encoding.UTF8;

            byte aByteString,
                bByte;
            byte[] aBytes = Encoding.GetBytes(@this);
            byte[] bBytes = Encoding.GetBytes(str);
            int bKeyIndex = 0;
            var returnBytes = new List<byte>(aBytes.Length);
            foreach (byte aByte in aBytes)
            {
                aByteString = aByte;
                bByte = bBytes[bKeyIndex];
                returnBytes.Add((byte)(aByteString ^ bByte));
                // The key index wraps back to zero, so 5 data bytes with a 2-byte key use key
                // bytes 0, 1, 0, 1, 0.
                if (++bKeyIndex == bBytes.Length)
                    bKeyIndex = 0;
            }

            // The XORed bytes are decoded with the same encoding that produced them.
            return Encoding.GetString(returnBytes.ToArray(), 0, returnBytes.Count);
        }

        public static string RemovePrefix(this string @this, string start)
        {
            if (@this == null) throw new ArgumentNullException(nameof(@this));

            // When the input starts with the prefix, that many leading characters are dropped, so
            // "prefixName" with "prefix" gives "Name". Otherwise the input comes back unchanged.
            if (@this.StartsWith(start))
            {
                return @this.Substring(start.Length);
            }

            return @this;
        }

        public static string RemoveSuffix(this string @this, string ending)
        {
            if (@this == null) throw new ArgumentNullException(nameof(@this));

            if (@this.EndsWith(ending))
            {
                // When the input ends with the suffix, the suffix's length is cut from the end, so
                // "file.txt" with ".txt" gives "file".
                return @this.Substring(0, @this.Length - ending.Length);
            }

            return @this;
        }
    }
}
