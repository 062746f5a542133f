// Stand-in for the GIS host's SDK: builds a cubic Bezier segment from the points it is given.
namespace ArcGIS.Core.Geometry {
	public sealed class CubicBezierBuilderEx {
		public static CubicBezierSegment CreateCubicBezierSegment(MapPoint startPoint, MapPoint controlPoint1, MapPoint controlPoint2, MapPoint endPoint, SpatialReference spatialReference = null) =>
			new CubicBezierSegment(startPoint, controlPoint1.Coordinate2D, controlPoint2.Coordinate2D, endPoint, spatialReference);
		public static CubicBezierSegment CreateCubicBezierSegment(MapPoint startPoint, Coordinate2D controlPoint1, Coordinate2D controlPoint2, MapPoint endPoint, SpatialReference spatialReference = null) =>
			new CubicBezierSegment(startPoint, controlPoint1, controlPoint2, endPoint, spatialReference);
	}
}
