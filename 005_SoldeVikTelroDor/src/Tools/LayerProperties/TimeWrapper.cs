/*
 * Holds a layer's TimeParameters in serializable form; LayerTimeEditor uses it for its working and
 * saved copies. The TimeParameters constructor copies each setting and wraps the range, offset and
 * step interval in TimeRangeWrapper and TimeDeltaWrapper. Wrap and Unwrap build a new
 * TimeParameters from these properties and convert each nested wrapper back.
 */
using System;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Tools.LayerProperties
{
	[Serializable]
	internal sealed class TimeWrapper
	{
		public TimeParameters Unwrap()
		{
			TimeParameters time = new TimeParameters();
			// Each nested wrapper is converted only when it is present, so a missing range, offset
			// or step gives null on the result.
			time.TimeRange = TimeRange == null ? null : TimeRange.Unwrap();
			time.TimeOffset = TimeOffset == null ? null : TimeOffset.Unwrap();
			time.StartTimeField = StartTimeFieldName;
			time.EndTimeField = EndTimeFieldName;
			time.TimeFormat = TimeFormat;
			time.IsLiveFeed = IsLiveFeed;
			time.TimeIntervalUnits = TimeIntervalType;
			time.StepInterval = StepInterval == null ? null : StepInterval.Unwrap();
			time.IsCumulative = IsCumulative;
			return time;
		}

		public TimeParameters Wrap()
		{
			TimeParameters time = new TimeParameters();
			time.TimeRange = TimeRange == null ? null : TimeRange.Wrap();
			time.TimeOffset = TimeOffset == null ? null : TimeOffset.Wrap();
			time.StartTimeField = StartTimeFieldName;
			time.EndTimeField = EndTimeFieldName;
			time.TimeFormat = TimeFormat;
			time.IsLiveFeed = IsLiveFeed;
			time.TimeIntervalUnits = TimeIntervalType;
			time.StepInterval = StepInterval == null ? null : StepInterval.Wrap();
			time.IsCumulative = IsCumulative;
			return time;
		}

        /// <summary>
        /// Empty by default, but both constructors overwrite the three names with what they are
        /// given, including null.
        /// </summary>
        public string StartTimeFieldName { get; set; } = "";

        public string EndTimeFieldName { get; set; } = "";

        public string TimeFormat { get; set; } = "";

        /// <summary>
        /// Builds the copy field by field; a null range, offset or step interval becomes a null
        /// wrapper.
        /// </summary>
        public TimeWrapper(TimeRange range, TimeDelta offset, string startTimeField, string endTimeField, string timeFormat, bool isLiveFeed, TimeIntervalType timeIntervalUnits, TimeDelta stepInterval, bool isCumulative)
		{
			TimeRange = range == null ? null : new TimeRangeWrapper(range);
			TimeOffset = offset == null ? null : new TimeDeltaWrapper(offset);
			StartTimeFieldName = startTimeField;
			EndTimeFieldName = endTimeField;
			TimeFormat = timeFormat;
			IsLiveFeed = isLiveFeed;
			TimeIntervalType = timeIntervalUnits;
			StepInterval = stepInterval == null ? null : new TimeDeltaWrapper(stepInterval);
			IsCumulative = isCumulative;
		}

		/// <summary>
		/// tm must not be null, because its properties are read without a check.
		/// </summary>
		public TimeWrapper(TimeParameters tm)
		{
			TimeRange = tm.TimeRange == null ? null : new TimeRangeWrapper(tm.TimeRange);
			TimeOffset = tm.TimeOffset == null ? null : new TimeDeltaWrapper(tm.TimeOffset);
			StartTimeFieldName = tm.StartTimeField;
			EndTimeFieldName = tm.EndTimeField;
			TimeFormat = tm.TimeFormat;
			IsLiveFeed = tm.IsLiveFeed;
			TimeIntervalType = tm.TimeIntervalUnits;
			StepInterval = tm.StepInterval == null ? null : new TimeDeltaWrapper(tm.StepInterval);
			IsCumulative = tm.IsCumulative;
		}

		public TimeRangeWrapper TimeRange { get; set; }
		public TimeDeltaWrapper TimeOffset { get; set; }
		public bool IsLiveFeed { get; set; }
		/// <summary>
		/// Copied to and from TimeParameters.TimeIntervalUnits.
		/// </summary>
		public TimeIntervalType TimeIntervalType { get; set; }
		public TimeDeltaWrapper StepInterval { get; set; }
		public bool IsCumulative { get; set; }
	}
}
