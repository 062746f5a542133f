using System;
using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Tools.LayerProperties
{
	/// <summary>
	/// The time zone of a layer's time range, kept with the copied layer time.
	/// </summary>
	[Serializable]
	internal sealed class TimeReferenceWrapper
	{
		public TimeReference Unwrap()
		{
			return new TimeReference { TimeZone = TimeZone, RespectsDaylightSavingTime = RespectsDaylightSavingTime };
		}

		public TimeReferenceWrapper(TimeReference timeReference)
		{
			TimeZone = timeReference.TimeZone;
			RespectsDaylightSavingTime = timeReference.RespectsDaylightSavingTime;
		}

		public string TimeZone { get; set; }
		public bool RespectsDaylightSavingTime { get; set; }
	}
}
