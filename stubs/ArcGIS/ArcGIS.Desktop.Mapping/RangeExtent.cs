// Stand-in for the GIS host's SDK: a range of values, from start to end.
namespace ArcGIS.Desktop.Mapping {
	public class RangeExtent {
		public double Start { get; set; }

		public double End { get; set; }
	}
}
