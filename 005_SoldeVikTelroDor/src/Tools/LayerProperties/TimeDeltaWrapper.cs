/*
 * Holds a TimeDelta in serializable form as a Value and TimeUnit pair; Wrap and Unwrap each build
 * a new TimeDelta from those two properties, so a round trip keeps both.
 */
using System;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Tools.LayerProperties
{
	[Serializable]
	internal sealed class TimeDeltaWrapper
	{
		public TimeDelta Unwrap()
		{
			return new TimeDelta(Value, TimeUnit);
		}

		public TimeDelta Wrap()
		{
			return new TimeDelta(Value, TimeUnit);
		}

		public TimeDeltaWrapper(double value, TimeUnit timeUnit)
		{
			Value = value;
			TimeUnit = timeUnit;
		}

		public TimeDeltaWrapper(TimeDelta td)
		{
			Value = td.Value;
			TimeUnit = td.TimeUnit;
		}

		public double Value { get; set; }
		public TimeUnit TimeUnit { get; set; }
	} 
}
