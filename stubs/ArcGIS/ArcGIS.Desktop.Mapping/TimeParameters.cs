// Stand-in for the GIS host's SDK: the time settings of a layer (held).
namespace ArcGIS.Desktop.Mapping {
	public class TimeParameters {
		public TimeRange TimeRange { get; set; }

		public TimeDelta TimeOffset { get; set; }

		public string StartTimeField { get; set; }

		public string EndTimeField { get; set; }

		public string TimeFormat { get; set; }

		public bool IsLiveFeed { get; set; }

		public TimeIntervalType TimeIntervalUnits { get; set; }

		public TimeDelta StepInterval { get; set; }

		public bool IsCumulative { get; set; }
	}
}
