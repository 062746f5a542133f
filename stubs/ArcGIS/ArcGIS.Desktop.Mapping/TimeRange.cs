// Stand-in for the GIS host's SDK: a time span, from start to end.
using System;

namespace ArcGIS.Desktop.Mapping {
	public class TimeRange {
		public DateTime Start { get; set; }

		public DateTime End { get; set; }
	}
}
