/*
 * Provides a test that is true for null or for a value the helper call flags, and a date formatter
 * that adds a time part only when the time of day is not midnight.
 */
using System;

namespace SoldeVik.TelroDor.Internal
{
	internal static class CommonExtensions
	{
		public static bool IsNullOrMissing(this object value)
		{
			return value == null || SharedInstanceHolder276.uaf(value);
		}

		public static string FormatDateTime(DateTime time, bool isLocal)
		{
			string text = SharedInstanceHolder279.ual(ref time);
			if (time.TimeOfDay != TimeSpan.Zero)
			{
				text = text + StringDecoder.Decode("", 63647) + time.ToString(SharedInstanceHolder283.uat(isLocal));
			}
			return text;
		}
	}
}
