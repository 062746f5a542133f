/*
 * Rounds dates up or down to a whole multiple of an interval, or moves them to the first day or
 * the tmg day of their month. Every result is rebuilt with new DateTime, keeping the value from
 * tma as its DateTimeKind.
 */
using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class DateTimeExtensions
    {
        public static DateTime CeilingTo(this DateTime date, TimeSpan interval)
        {
            // Adding tly minus one before the integer division makes it round up: tlw 25 with tly
            // 10 gives 34 / 10 * 10 = 30, while an exact 30 stays 30.
            return new DateTime((SharedInstanceHolder090.tlw(ref date) + SharedInstanceHolder091.tly(ref interval) - 1L) / SharedInstanceHolder091.tly(ref interval) * SharedInstanceHolder091.tly(ref interval), SharedInstanceHolder092.tma(ref date));
        }

        public static DateTime FloorTo(this DateTime date, TimeSpan interval)
        {
            // Integer division drops the remainder, so tlw 25 with tly 10 gives 20.
            return new DateTime(SharedInstanceHolder090.tlw(ref date) / SharedInstanceHolder091.tly(ref interval) * SharedInstanceHolder091.tly(ref interval), SharedInstanceHolder092.tma(ref date));
        }

        public static DateTime StartOfMonth(this DateTime date)
        {
            return new DateTime(SharedInstanceHolder093.tmc(ref date), SharedInstanceHolder094.tme(ref date), 1, 0, 0, 0, SharedInstanceHolder092.tma(ref date));
        }

        public static DateTime EndOfMonth(this DateTime date)
        {
            // The day comes from tmg and the time is midnight, so any later time on that day falls
            // after the result.
            return new DateTime(SharedInstanceHolder093.tmc(ref date), SharedInstanceHolder094.tme(ref date), SharedInstanceHolder095.tmg(ref date), 0, 0, 0, SharedInstanceHolder092.tma(ref date));
        }
    }
}
