/*
 * Converts a TimeSpan to a double count of one time unit, and back, for binding a duration to a
 * numeric control. The converter parameter names the unit without regard to case. A null parameter
 * or an unrecognised unit name falls back to hours in both directions, so a round trip with the
 * same parameter keeps the same unit.
 */
using System;

namespace SoldeVik.UI.Xaml.Converters
{
    public class TimeSpanToDoubleConverter : ValueConverterBase<TimeSpan, double>
    {
        protected override double Convert(TimeSpan value, string parameter)
        {
            // ToLower uses the current culture, so "MS" matches "ms" and 1.5 seconds yields 1500.
            var u = (parameter ?? "h").ToLower();
            switch (u)
            {
                case "ms":
                    return value.TotalMilliseconds;
                case "d":
                case "days":
                    return value.TotalDays;
                case "h":
                case "hours":
                    return value.TotalHours;
                case "m":
                case "minutes":
                    return value.TotalMinutes;
                case "s":
                case "seconds":
                    return value.TotalSeconds;
            }
            return value.TotalHours;
        }

        protected override TimeSpan ConvertBack(double value, string parameter)
        {
            // Uses the same unit table as Convert, so a value of 90 with parameter "m" becomes a
            // TimeSpan of an hour and a half.
            var u = (parameter ?? "h").ToLower();
            switch (u)
            {
                case "ms":
                    return TimeSpan.FromMilliseconds(value);
                case "d":
                case "days":
                    return TimeSpan.FromDays(value);
                case "h":
                case "hours":
                    return TimeSpan.FromHours(value);
                case "m":
                case "minutes":
                    return TimeSpan.FromMinutes(value);
                case "s":
                case "seconds":
                    return TimeSpan.FromSeconds(value);
            }
            return TimeSpan.FromHours(value);
        }
    }
}
