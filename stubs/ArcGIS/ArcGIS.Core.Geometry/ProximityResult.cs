// Stand-in for the GIS host's SDK: the nearest point of a geometry to a point, and how far it is.
namespace ArcGIS.Core.Geometry {
	public sealed class ProximityResult {
		internal ProximityResult(MapPoint point, double distance) {
			Point = point;
			Distance = distance;
		}

		public MapPoint Point { get; }

		public double Distance { get; }
	}
}
