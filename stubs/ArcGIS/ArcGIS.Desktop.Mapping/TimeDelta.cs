// Stand-in for the GIS host's SDK: a span of time: a value in a unit.
namespace ArcGIS.Desktop.Mapping {
	public class TimeDelta {
		public TimeDelta(double value, TimeUnit timeUnit) {
			Value = value;
			TimeUnit = timeUnit;
		}

		public double Value { get; }

		public TimeUnit TimeUnit { get; }
	}
}
