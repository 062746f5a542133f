using System;
using System.Globalization;

namespace SoldeVik.TelroDor.Tools.ScaleManager
{
    /// <summary>
    /// Map scales written and read as text ("1:24,000" in the user's locale) and the current scale as the view shows it.
    /// </summary>
    internal static class FormatUtils
    {
        private const string ScalePrefix = "1:";

        public static string ScaleToString(double value, bool withPrefix, CultureInfo culture)
        {
            string text = Math.Round(value).ToString("N0", culture);
            return withPrefix ? ScalePrefix + text : text;
        }

        /// <summary>Reads "1:24,000" or "24000" in the user's locale; throws when the text holds no scale.</summary>
        public static double StringToScale(string value)
        {
            string text = (value ?? throw new ArgumentNullException(nameof(value))).Trim();
            if (text.StartsWith(ScalePrefix, StringComparison.Ordinal))
                text = text.Substring(ScalePrefix.Length).Trim();
            return double.Parse(text, NumberStyles.Number, CultureInfo.CurrentUICulture);
        }

        /// <summary>The scale as the view shows it: a whole number.</summary>
        public static double ScaleToCurrent(double scale) => Math.Round(scale);
    }
}
