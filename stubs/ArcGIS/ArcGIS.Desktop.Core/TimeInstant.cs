// Stand-in for the GIS host's SDK: an instant of time.
using System;

namespace ArcGIS.Desktop.Core {
	public class TimeInstant {
		public TimeInstant(DateTime? time) {
			Time = time;
		}

		public DateTime? Time { get; }
	}
}
