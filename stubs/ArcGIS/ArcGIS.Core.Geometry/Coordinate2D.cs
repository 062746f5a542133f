// Stand-in for the GIS host's SDK: an x, y coordinate.
namespace ArcGIS.Core.Geometry {
	public struct Coordinate2D {
		public Coordinate2D(double x, double y) { X = x; Y = y; }
		public Coordinate2D(MapPoint point) { X = point.X; Y = point.Y; }
		public double X { get; set; }
		public double Y { get; set; }
		public MapPoint ToMapPoint() => new MapPoint(X, Y, 0, false, null);
		public bool IsEqual(Coordinate2D other) => X == other.X && Y == other.Y;
	}
}
