/*
 * Extension shortcuts that turn numbers into TimeSpan values counted in ticks, milliseconds,
 * seconds, minutes, hours, days or weeks, and parse strings into TimeSpan or DateTime with an
 * optional format provider. Other methods list evenly spaced DateTime values between two dates,
 * and one wraps a delay as an awaiter. Each range method first cuts both ends back to midnight and
 * returns an empty sequence when the end is earlier. Otherwise it yields its values lazily,
 * starting from the start date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal
{
    internal static class TimeAndDateExtensions
    {
        /// <summary>
        /// A tick is 100 nanoseconds, so 10,000 gives one millisecond.
        /// </summary>
        public static TimeSpan ToTimeSpanFromInt(this int n) => TimeSpan.FromTicks(n);
        public static TimeSpan ToTimeSpanFromLong(this long n) => TimeSpan.FromTicks(n);
        public static TimeSpan ToTimeSpanFromIntCount(this int n) => TimeSpan.FromMilliseconds(n);
        public static TimeSpan ToTimeSpanFromDouble(this double n) => TimeSpan.FromMilliseconds(n);
        public static TimeSpan ToTimeSpanFromIntSeries(this int n) => TimeSpan.FromSeconds(n);
        public static TimeSpan ToTimeSpanFromDoubleSeries(this double n) => TimeSpan.FromSeconds(n);
        public static TimeSpan ToTimeSpanFromIntOffset(this int n) => TimeSpan.FromMinutes(n);
        public static TimeSpan ToTimeSpanFromDoubleOffset(this double n) => TimeSpan.FromMinutes(n);
        public static TimeSpan ToTimeSpanFromIntScaled(this int n) => TimeSpan.FromHours(n);
        public static TimeSpan ToTimeSpanFromDoubleScaled(this double n) => TimeSpan.FromHours(n);
        public static TimeSpan ToTimeSpanFromIntUnits(this int n) => TimeSpan.FromDays(n);
        public static TimeSpan ToTimeSpanFromDoubleUnits(this double n) => TimeSpan.FromDays(n);
        /// <summary>
        /// Multiplies the count by seven before converting, so 2 gives a 14-day span.
        /// </summary>
        public static TimeSpan ToWeeksFromInt(this int n) => TimeSpan.FromDays(n * 7);
        public static TimeSpan ToWeeksFromDouble(this double n) => TimeSpan.FromDays(n * 7);
        /// <summary>
        /// Without a provider, Parse uses the current culture; text it cannot read throws
        /// FormatException.
        /// </summary>
        public static TimeSpan ParseTimeSpan(this string s, IFormatProvider? p = null) => p == null ? TimeSpan.Parse(s) : TimeSpan.Parse(s, p);
        public static DateTime ParseDateTime(this string s, IFormatProvider? p = null) => p == null ? DateTime.Parse(s) : DateTime.Parse(s, p);

        public static IEnumerable<DateTime> EnumerateDaysInRange(this DateTime from, DateTime to)
        {
            from = from.Date;
            to = to.Date;
            if (to < from)
                return Enumerable.Empty<DateTime>();

            TimeSpan time = to - from;
            // Both ends are included: 1 Jan to 3 Jan gives TotalDays 2, so Range yields 3 values,
            // for 1, 2 and 3 Jan.
            return Enumerable.Range(0, (int)time.TotalDays + 1).Select(i => from.AddDays(i));
        }

        public static IEnumerable<DateTime> EnumerateMonthsInRange(this DateTime from, DateTime to)
        {
            from = from.Date;
            to = to.Date;
            if (to < from)
                return Enumerable.Empty<DateTime>();

            TimeSpan time = to - from;
            // Steps one hour at a time across the date span, both ends included: a one-day span
            // gives 25 values, from the first midnight to the next.
            return Enumerable.Range(0, (int)time.TotalHours + 1).Select(i => from.AddHours(i));
        }

        public static IEnumerable<DateTime> EnumerateYearsInRange(this DateTime from, DateTime to)
        {
            from = from.Date;
            to = to.Date;
            if (to < from)
                return Enumerable.Empty<DateTime>();

            TimeSpan time = to - from;
            // Steps one minute at a time, both ends included: a one-day span gives 1441 values.
            return Enumerable.Range(0, (int)time.TotalMinutes + 1).Select(i => from.AddMinutes(i));
        }

        public static IEnumerable<DateTime> EnumerateQuartersInRange(this DateTime from, DateTime to)
        {
            from = from.Date;
            to = to.Date;
            if (to < from)
                return Enumerable.Empty<DateTime>();

            TimeSpan time = to - from;
            // Steps one second at a time, both ends included: a one-day span gives 86401 values.
            return Enumerable.Range(0, (int)time.TotalSeconds + 1).Select(i => from.AddSeconds(i));
        }

        /// <summary>
        /// Each call starts a new Task.Delay timer, and waiting on the returned awaiter lasts until
        /// t has passed.
        /// </summary>
        public static TaskAwaiter GetDelayAwaiter(this TimeSpan t) => Task.Delay(t).GetAwaiter();
    }
}
