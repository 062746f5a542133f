/*
 * Holds a TimeRange in serializable form. The constructors copy the start, the end, both exclusion
 * flags and the time reference, with the reference wrapped in a TimeReferenceWrapper. Wrap and
 * Unwrap each build a new TimeRange from these properties.
 */
using System;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Tools.LayerProperties
{
	[Serializable]
	internal sealed class TimeRangeWrapper
	{
		public TimeRange Unwrap()
		{
			TimeRange range = new TimeRange();
			range.Start = Start;
			range.End = End;
			range.ExcludeStart = ExcludeStart;
			range.ExcludeEnd = ExcludeEnd;
			// A null reference stays null in both directions, so a range without one round-trips
			// without an exception.
			range.TimeReference = TimeReference == null ? null : TimeReference.Unwrap();

			return range;
		}

		public TimeRange Wrap()
		{
			TimeRange range = new TimeRange();
			range.Start = Start;
			range.End = End;
			range.ExcludeStart = ExcludeStart;
			range.ExcludeEnd = ExcludeEnd;
			range.TimeReference = TimeReference == null ? null : TimeReference.Unwrap();

			return range;
		}

		public TimeRangeWrapper(DateTime start, DateTime end, bool excludeStart, bool excludeEnd, ArcGIS.Core.CIM.TimeReference timeRef)
		{
			Start = start;
			End = end;
			ExcludeStart = excludeStart;
			ExcludeEnd = excludeEnd;
			TimeReference = timeRef == null ? null : new TimeReferenceWrapper(timeRef);
		}

		public TimeRangeWrapper(TimeRange range)
		{
			Start = range.Start;
			End = range.End;
			ExcludeStart = range.ExcludeStart;
			ExcludeEnd = range.ExcludeEnd;
			TimeReference = range.TimeReference == null ? null : new TimeReferenceWrapper(range.TimeReference);
		}

		/// <summary>
		/// Nullable, so a range copied from a TimeRange with an open start or end keeps that null;
		/// the DateTime constructor always sets both.
		/// </summary>
		public DateTime? Start { get; set; }
		public DateTime? End { get; set; }
		public bool ExcludeStart { get; set; }
		public bool ExcludeEnd { get; set; }
		public TimeReferenceWrapper TimeReference { get; set; }
	}
}
