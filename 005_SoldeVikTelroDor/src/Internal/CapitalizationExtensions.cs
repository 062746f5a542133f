/*
 * Changes a string's letter case according to a CapitalizationType. The options are the whole
 * string upper or lower, the first letter of each whitespace-separated word raised, or only the
 * first character raised with the rest lowered. Null or empty input and any unlisted type come
 * back unchanged.
 */
using System;
using System.Text;
using SoldeVik.TelroDor.Tools.DataConverters;

namespace SoldeVik.TelroDor.Internal
{
    internal static class CapitalizationExtensions
    {
        public static string ApplyCapitalization(this string source, CapitalizationType type)
        {
            // This guard also protects the String case, where Substring(0, 1) would throw on an
            // empty string.
            if (string.IsNullOrEmpty(source))
            {
                return source;
            }
            switch (type)
            {
                case SoldeVik.TelroDor.Tools.DataConverters.CapitalizationType.Upper:
                    // ToUpper and ToLower with no culture argument follow the current culture.
                    return source.ToUpper();
                case SoldeVik.TelroDor.Tools.DataConverters.CapitalizationType.Lower:
                    return source.ToLower();
                case SoldeVik.TelroDor.Tools.DataConverters.CapitalizationType.Word:
                    {
                        // Lowering everything first means only word starts end up capitalised, so
                        // "hELLO wORLD" becomes "Hello World".
                        source = source.ToLower();
                        StringBuilder stringBuilder = new StringBuilder();
                        // flag starts true and is set again by every whitespace character, so the
                        // next non-whitespace character is raised; runs of whitespace are copied
                        // as they are, so "a  b" gives "A  B".
                        bool flag = true;
                        string text = source;
                        for (int i = 0; i < text.Length; i++)
                        {
                            char c = text[i];
                            if (char.IsWhiteSpace(c))
                            {
                                flag = true;
                                stringBuilder.Append(c);
                            }
                            else if (flag)
                            {
                                stringBuilder.Append(char.ToUpper(c));
                                flag = false;
                            }
                            else
                            {
                                stringBuilder.Append(c);
                            }
                        }
                        return stringBuilder.ToString();
                    }

                // Only the very first character is raised, even if it is a space: "hELLO wORLD"
                // gives "Hello world", and a one-character string takes Substring(1, 0), which is
                // "".
                case SoldeVik.TelroDor.Tools.DataConverters.CapitalizationType.String:
                    return string.Concat(new string[]
                    {
                        source.Substring(0, 1).ToUpper(),
                        source.Substring(1, source.Length - 1).ToLower()
                    });
                default:
                    return source;
            }
        }
    }

}
