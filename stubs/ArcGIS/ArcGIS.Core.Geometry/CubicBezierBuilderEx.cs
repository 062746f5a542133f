// Stand-in for the GIS host's SDK: builds a cubic Bezier segment from the points it is given.
namespace ArcGIS.Core.Geometry {
	public sealed class CubicBezierBuilderEx {
		public static CubicBezierSegment CreateCubicBezierSegment(MapPoint startPoint, MapPoint controlPoint1, MapPoint controlPoint2, MapPoint endPoint, SpatialReference spatialReference = null) =>
			new CubicBezierSegment(startPoint, controlPoint1, controlPoint2, endPoint, spatialReference);
	}
}
