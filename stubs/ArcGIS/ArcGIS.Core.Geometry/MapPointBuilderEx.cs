// Stand-in for the GIS host's SDK: builds points from the coordinates it is given; a builder made with a spatial reference only
// starts empty (NaN coordinates).
namespace ArcGIS.Core.Geometry {
	public sealed class MapPointBuilderEx {
		public MapPointBuilderEx(double x, double y, SpatialReference spatialReference = null) { X = x; Y = y; SpatialReference = spatialReference; }
		public MapPointBuilderEx(SpatialReference spatialReference) : this(double.NaN, double.NaN, spatialReference) { }
		public MapPointBuilderEx(MapPoint point) : this(point.X, point.Y, point.SpatialReference) {
			z = point.Z; m = point.M; HasZ = point.HasZ; HasM = point.HasM; HasID = point.HasID;
		}
		// NaN coordinates; z- and m-awareness are kept.
		public void SetEmpty() { X = Y = z = m = double.NaN; }
		public void SetValues(double x, double y) { X = x; Y = y; }
		public SpatialReference SpatialReference { get; set; }
		public double X { get; set; }
		public double Y { get; set; }
		private double z;
		public double Z { get => z; set { z = value; HasZ = true; } }
		private double m = double.NaN;
		public double M { get => m; set { m = value; HasM = true; } }
		public bool HasZ { get; set; }
		public bool HasM { get; set; }
		public bool HasID { get; set; }
		public MapPoint ToGeometry() {
			var point = new MapPoint(X, Y, Z, HasZ, M, HasM, SpatialReference);
			point.HasID = HasID;
			return point;
		}
		public static MapPoint CreateMapPoint(SpatialReference spatialReference) => new MapPoint(double.NaN, double.NaN, double.NaN, false, spatialReference);
		public static MapPoint CreateMapPoint(Coordinate2D coordinate, SpatialReference spatialReference = null) =>
			new MapPoint(coordinate.X, coordinate.Y, 0, false, spatialReference);
		public static MapPoint CreateMapPoint(double x, double y, SpatialReference spatialReference = null) =>
			new MapPoint(x, y, 0, false, spatialReference);
		public static MapPoint CreateMapPoint(double x, double y, double z, SpatialReference spatialReference = null) =>
			new MapPoint(x, y, z, true, spatialReference);
	}
}
