using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace SoldeVik.Common
{
    /// <summary>Extension methods for System.TimeSpan class.</summary>
    public static class DEDateTimeSpanExtensions
    {
        /// <summary>Converts a number to <see cref="TimeSpan"/> representing the number of ticks. </summary>
        /// <param name="number">Number of ticks.</param>
        /// <returns>A <see cref="TimeSpan"/> representing the number of ticks.</returns>
        public static TimeSpan Ticks(this int number)
            => TimeSpan.FromTicks(number);

        /// <summary>Converts a number to <see cref="TimeSpan"/> representing the number of ticks. </summary>
        /// <param name="number">Number of ticks.</param>
        /// <returns>A <see cref="TimeSpan"/> representing the number of ticks.</returns>
        public static TimeSpan Ticks(this long number)
            => TimeSpan.FromTicks(number);

        /// <summary>Converts a number to <see cref="TimeSpan"/> representing the number of milliseconds. </summary>
        /// <param name="number">Number of milliseconds.</param>
        /// <returns>A <see cref="TimeSpan"/> representing the number of milliseconds.</returns>
        public static TimeSpan Milliseconds(this int number)
            => TimeSpan.FromMilliseconds(number);

        /// <summary>Converts a number to <see cref="TimeSpan"/> representing the number of milliseconds. </summary>
        /// <param name="number">Number of milliseconds.</param>
        /// <returns>A <see cref="TimeSpan"/> representing the number of milliseconds.</returns>
        public static TimeSpan Milliseconds(this double number)
            => TimeSpan.FromMilliseconds(number);

        /// <summary>Converts a number to <see cref="TimeSpan"/> representing the number of seconds. </summary>
        /// <param name="number">Number of seconds.</param>
        /// <returns>A <see cref="TimeSpan"/> representing the number of seconds.</returns>
        public static TimeSpan Seconds(this int number)
            => TimeSpan.FromSeconds(number);

        /// <summary>Converts a number to <see cref="TimeSpan"/> representing the number of seconds. </summary>
        /// <param name="number">Number of seconds.</param>
        /// <returns>A <see cref="TimeSpan"/> representing the number of seconds.</returns>
        public static TimeSpan Seconds(this double number)
            => TimeSpan.FromSeconds(number);

        /// <summary>Converts a number to <see cref="TimeSpan"/> representing the number of minutes. </summary>
        /// <param name="number">Number of minutes.</param>
        /// <returns>A <see cref="TimeSpan"/> representing the number of minutes.</returns>
        public static TimeSpan Minutes(this int number)
            => TimeSpan.FromMinutes(number);

        /// <summary>Converts a number to <see cref="TimeSpan"/> representing the number of minutes. </summary>
        /// <param name="number">Number of minutes.</param>
        /// <returns>A <see cref="TimeSpan"/> representing the number of minutes.</returns>
        public static TimeSpan Minutes(this double number)
            => TimeSpan.FromMinutes(number);

        /// <summary>Converts a number to <see cref="TimeSpan"/> representing the number of hours. </summary>
        /// <param name="number">Number of hours. </param>
        /// <returns>A <seealso cref="TimeSpan"/> representing the number of hours.</returns>
        public static TimeSpan Hours(this int number)
            => TimeSpan.FromHours(number);

        /// <summary>Converts a number to <see cref="TimeSpan"/> representing the number of hours. </summary>
        /// <param name="number">Number of hours. </param>
        /// <returns>A <seealso cref="TimeSpan"/> representing the number of hours.</returns>
        public static TimeSpan Hours(this double number)
            => TimeSpan.FromHours(number);

        /// <summary>Converts a number to <see cref="TimeSpan"/> representing the number of days. </summary>
        /// <param name="number">Number of days. </param>
        /// <returns>A <seealso cref="TimeSpan"/> representing the number of days.</returns>
        public static TimeSpan Days(this int number)
            => TimeSpan.FromDays(number);

        /// <summary>Converts a number to <see cref="TimeSpan"/> representing the number of days. </summary>
        /// <param name="number">Number of days. </param>
        /// <returns>A <seealso cref="TimeSpan"/> representing the number of days.</returns>
        public static TimeSpan Days(this double number)
            => TimeSpan.FromDays(number);

        /// <summary>Converts a number to <see cref="TimeSpan"/> representing the number of weeks (7 days). </summary>
        /// <param name="number">Number of weeks. </param>
        /// <returns>A <seealso cref="TimeSpan"/> representing the number of weeks (7 days).</returns>
        public static TimeSpan Weeks(this int number)
            => TimeSpan.FromDays(number * 7);

        /// <summary>Converts a number to <see cref="TimeSpan"/> representing the number of weeks (7 days). </summary>
        /// <param name="number">Number of weeks. </param>
        /// <returns>A <seealso cref="TimeSpan"/> representing the number of weeks (7 days).</returns>
        public static TimeSpan Weeks(this double number)
            => TimeSpan.FromDays(number * 7);

        /// <summary>Converts the specified string representation of a time interval to its  <see cref="TimeSpan"/> equivalent.</summary>
        /// <exception cref="System.OverflowException">The <paramref name="input"/> represents a number that is less than <see cref="TimeSpan.MinValue"/> or greater than <see cref="TimeSpan.MaxValue"/></exception>
        /// <exception cref="System.FormatException">The format of <paramref name="input"/> is invalid.</exception>
        /// <param name="input">A string that specifies a time interval.</param>
        /// <param name="formatProvider">Object with information about <paramref name="input"/> format.</param>
        /// <returns>A <see cref="TimeSpan"/> representation of the interval specified by the <paramref name="input"/></returns>
        public static TimeSpan ToTimeSpan(this string input, IFormatProvider formatProvider = null)
            => formatProvider == null ? TimeSpan.Parse(input) : TimeSpan.Parse(input, formatProvider);

        /// <summary>Converts the specified string representation of date and time to its  <see cref="System.DateTime"/> equivalent.</summary>
        /// <exception cref="System.FormatException">.</exception>
        /// <param name="input">A string that specifies a date and time.</param>
        /// <param name="formatProvider">Object with information about <paramref name="input"/> format.</param>
        /// <returns>A <see cref="System.DateTime"/> representation of the date and time specified by the <paramref name="input"/></returns>
        public static DateTime ToDateTime(this string input, IFormatProvider formatProvider = null)
            => formatProvider == null ? DateTime.Parse(input) : DateTime.Parse(input, formatProvider);

        /// <summary>Generates a sequence of dates between <paramref name="startDate"/> and <paramref name="endDate"/> with an interval of one day.</summary>
        /// <param name="startDate">The day to start from.</param>
        /// <param name="endDate">The last day of the generated sequence. If the <paramref name="endDate"/> is earlier than the <paramref name="startDate"/>, then an empty sequence is returned.</param>
        /// <example>
        /// <code language="C#">
        /// var startDate = new DateTime(2015, 9, 1);
        /// var endDate = new DateTime(2015, 9, 10);
        /// // dates = {
        /// //      2015-09-1,  2015-09-2,  2015-09-3,  2015-09-4,
        /// //      2015-09-5,  2015-09-6,  2015-09-7,  2015-09-8,
        /// //      2015-09-9,  2015-09-10 }
        /// var dates = startDate.DaysRange(endDate);
        /// </code>
        /// </example>
        /// <returns>A sequence of dates between <paramref name="startDate"/> and <paramref name="endDate"/> with an interval of one day.</returns>
        public static IEnumerable<DateTime> DaysRange(this DateTime startDate, DateTime endDate)
        {
            startDate = startDate.Date;
            endDate = endDate.Date;
            if (endDate < startDate)
                return Enumerable.Empty<DateTime>();
            var region = endDate - startDate;
            return Enumerable.Range(0, (int)region.TotalDays + 1).Select(i =>  startDate.AddDays(i));
        }

        /// <summary>Generates a sequence of dateTimes between <paramref name="startDate"/> and <paramref name="endDate"/> with an interval of one hour.</summary>
        /// <param name="startDate">The hour to start from.</param>
        /// <param name="endDate">The last day of the generated sequence. If the <paramref name="endDate"/> is earlier than the <paramref name="startDate"/>, then an empty sequence is returned.</param>
        /// <example>
        /// <code language="C#">
        /// var startDate = new DateTime(2015, 9, 1, 10, 0, 0);
        /// var endDate = new DateTime(2015, 9, 1, 19, 0, 0);
        /// // dates = { 
        /// //      2015-09-1 10:00:00, 2015-09-1 11:00:00,
        /// //      2015-09-1 12:00:00, 2015-09-1 13:00:00,
        /// //      2015-09-1 14:00:00, 2015-09-1 15:00:00,
        /// //      2015-09-1 16:00:00, 2015-09-1 17:00:00,
        /// //      2015-09-1 18:00:00, 2015-09-1 19:00:00 }
        /// var dates = startDate.HoursRange(endDate);
        /// </code>
        /// </example>
        /// <returns>A sequence of dateTimes between <paramref name="startDate"/> and <paramref name="endDate"/> with an interval of one hour.</returns>
        public static IEnumerable<DateTime> HoursRange(this DateTime startDate, DateTime endDate)
        {
            startDate = startDate.AddTicks(-(startDate.Ticks % TimeSpan.TicksPerHour));
            endDate = endDate.AddTicks(-(endDate.Ticks % TimeSpan.TicksPerHour));

            if (endDate < startDate)
                return Enumerable.Empty<DateTime>();

            var region = endDate - startDate;
            return Enumerable.Range(0, (int)region.TotalHours + 1).Select(i => startDate.AddHours(i));
        }

        /// <summary>Generates a sequence of dateTimes between <paramref name="startDate"/> and <paramref name="endDate"/> with an interval of one minute.</summary>
        /// <param name="startDate">The minute to start from.</param>
        /// <param name="endDate">The last day of the generated sequence. If the <paramref name="endDate"/> is earlier than the <paramref name="startDate"/>, then an empty sequence is returned.</param>
        /// <example>
        /// <code language="C#">
        /// var startDate = new DateTime(2015, 9, 1, 10, 20, 0);
        /// var endDate = new DateTime(2015, 9, 1, 10, 29, 0);
        /// // dates = { 
        /// //      2015-09-1 10:20:00, 2015-09-1 10:21:00,
        /// //      2015-09-1 10:22:00, 2015-09-1 10:23:00,
        /// //      2015-09-1 10:24:00, 2015-09-1 10:25:00,
        /// //      2015-09-1 10:26:00, 2015-09-1 10:27:00,
        /// //      2015-09-1 10:28:00, 2015-09-1 10:29:00 }
        /// var dates = startDate.MinutesRange(endDate);
        /// </code>
        /// </example>
        /// <returns>A sequence of dateTimes between <paramref name="startDate"/> and <paramref name="endDate"/> with an interval of one minute.</returns>
        public static IEnumerable<DateTime> MinutesRange(this DateTime startDate, DateTime endDate)
        {
            startDate = startDate.AddTicks(-(startDate.Ticks % TimeSpan.TicksPerMinute));
            endDate = endDate.AddTicks(-(endDate.Ticks % TimeSpan.TicksPerMinute));
            if (endDate < startDate)
                return Enumerable.Empty<DateTime>();
            var region = endDate - startDate;
            return Enumerable.Range(0, (int)region.TotalMinutes + 1).Select(i => startDate.AddMinutes(i));
        }

        /// <summary>Generates a sequence of dateTimes between <paramref name="startDate"/> and <paramref name="endDate"/> with an interval of one second.</summary>
        /// <param name="startDate">The second to start from.</param>
        /// <param name="endDate">The last day of the generated sequence. If the <paramref name="endDate"/> is earlier than the <paramref name="startDate"/>, then an empty sequence is returned.</param>
        /// <example>
        /// <code language="C#">
        /// var startDate = new DateTime(2015, 9, 1, 10, 20, 0);
        /// var endDate = new DateTime(2015, 9, 1, 10, 20, 5);
        /// // dates = { 
        /// //      2015-09-1 10:20:00, 2015-09-1 10:20:01,
        /// //      2015-09-1 10:20:02, 2015-09-1 10:20:03,
        /// //      2015-09-1 10:20:04, 2015-09-1 10:20:05 }
        /// var dates = startDate.SecondsRange(endDate);
        /// </code>
        /// </example>
        /// <returns>A sequence of dateTimes between <paramref name="startDate"/> and <paramref name="endDate"/> with an interval of one second.</returns>
        public static IEnumerable<DateTime> SecondsRange(this DateTime startDate, DateTime endDate)
        {
            startDate = startDate.AddTicks(-(startDate.Ticks % TimeSpan.TicksPerSecond));
            endDate = endDate.AddTicks(-(endDate.Ticks % TimeSpan.TicksPerSecond));

            if (endDate < startDate)
                return Enumerable.Empty<DateTime>();

            var region = endDate - startDate;
            return Enumerable.Range(0, (int)region.TotalSeconds + 1).Select(i => startDate.AddSeconds(i));
        }

        /// <summary>Converts a <paramref name="timeSpan"/> to a <see cref="TaskAwaiter"/> that asynchronously waits for completion of the timeSpan.</summary>
        public static TaskAwaiter GetAwaiter(this TimeSpan timeSpan)
            => Task.Delay(timeSpan).GetAwaiter();
    }
}
