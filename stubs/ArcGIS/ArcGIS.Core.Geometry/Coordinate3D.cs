// Stand-in for the GIS host's SDK: an x, y, z coordinate.
namespace ArcGIS.Core.Geometry {
	public struct Coordinate3D {
		public double X { get; set; }
		public double Y { get; set; }
		public double Z { get; set; }
	}
}
