// Stand-in for the GIS host's SDK: an x, y, z coordinate.
namespace ArcGIS.Core.Geometry {
	public struct Coordinate3D {
		public Coordinate3D(double x, double y, double z) { X = x; Y = y; Z = z; }
		public double X { get; set; }
		public double Y { get; set; }
		public double Z { get; set; }
		public MapPoint ToMapPoint() => new MapPoint(X, Y, Z, true, null);
	}
}
