/*
 * Extension methods round a DateTime up or down to a multiple of an interval, or back to the start
 * of its day or month, keeping its Kind.
 */
using System;

namespace SoldeVik.TelroDor.Internal
{
	internal static class DateTimeRounding
	{
		public static DateTime CeilingToInterval(this DateTime value, TimeSpan interval)
		{
			// Adding the interval minus one tick makes the division round up: 25 ticks at interval
			// 10 gives 34 / 10 * 10 = 30, while 30 stays 30.
			return new DateTime((value.Ticks + interval.Ticks - 1) / interval.Ticks * interval.Ticks, value.Kind);
		}
		public static DateTime FloorToInterval(this DateTime value, TimeSpan interval)
		{
			return new DateTime(value.Ticks / interval.Ticks * interval.Ticks, value.Kind);
		}
		public static DateTime TruncateToMonth(this DateTime value)
		{
			return new DateTime(value.Year, value.Month, 1, 0, 0, 0, value.Kind);
		}
		public static DateTime TruncateToDay(this DateTime value)
		{
			return new DateTime(value.Year, value.Month, value.Day, 0, 0, 0, value.Kind);
		}
	}
}
