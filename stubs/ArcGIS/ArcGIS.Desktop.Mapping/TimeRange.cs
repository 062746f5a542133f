// Stand-in for the GIS host's SDK: a time span, from start to end (each included unless excluded), and its time reference.
using System;

namespace ArcGIS.Desktop.Mapping {
	public class TimeRange {
		public DateTime Start { get; set; }

		public DateTime End { get; set; }

		public bool ExcludeStart { get; set; }

		public bool ExcludeEnd { get; set; }

		public ArcGIS.Core.CIM.TimeReference TimeReference { get; set; }
	}
}
