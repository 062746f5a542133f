/*
 * Formats a TimeSpan as text and parses text back into a TimeSpan. Parsing first tries the
 * standard TimeSpan formats. If those fail, it adds up the number found before each of the words
 * hours, days, seconds and minutes, so "1 days 2 hours" becomes one day and two hours.
 */
using System;
using System.Linq;

namespace SoldeVik.UI.Xaml.Converters
{
    public class TimeSpanToStringConverter : ValueConverterBase<TimeSpan, string>
    {
        /// <summary>
        /// Finds the first occurrence of unit, splits the text before it on spaces, tabs and
        /// colons, and passes the last token to v as a number. For unit "hours" in "1 days 2
        /// hours", the prefix "1 days 2 " yields 2 hours. A missing unit or a non-numeric token
        /// gives zero.
        /// </summary>
        private static TimeSpan Parse(string s, string unit, Func<double, TimeSpan> v)
        {
            var i = s.ToLower().IndexOf(unit.ToLower(), StringComparison.CurrentCulture);
            if (i != -1)
            {
                var units = s.Substring(0, i).Split(new[] {" ", "\t", ":"}, StringSplitOptions.RemoveEmptyEntries);
                var lastUnit = units.LastOrDefault();
                if (lastUnit != null)
                {
                    if (double.TryParse(lastUnit, out double d))
                    {
                        return v(d);
                    }
                }
            }
            return TimeSpan.Zero;
        }

        private static TimeSpan Parse(string s)
        {
            // Standard forms such as "1:30:00" are accepted here before any unit words are
            // searched for.
            if (TimeSpan.TryParse(s, out TimeSpan parsed))
                return parsed;

            var ts = TimeSpan.Zero;
            ts = ts.Add(Parse(s, "hours", TimeSpan.FromHours));
            ts = ts.Add(Parse(s, "days", TimeSpan.FromDays));
            ts = ts.Add(Parse(s, "seconds", TimeSpan.FromSeconds));
            ts = ts.Add(Parse(s, "minutes", TimeSpan.FromMinutes));
            return ts;
        }

        protected override string Convert(TimeSpan value, string parameter)
        {
            parameter = parameter ?? "h':'mm':'ss";
            return String.Format(parameter, value);
        }

        protected override TimeSpan ConvertBack(string value, string parameter)
        {
            // Empty or blank text maps to zero without reaching the parser.
            if (!String.IsNullOrWhiteSpace(value))
                return Parse(value);

            return TimeSpan.Zero;
        }
    }
}
