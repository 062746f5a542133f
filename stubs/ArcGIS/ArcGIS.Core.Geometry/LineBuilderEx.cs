// Stand-in for the GIS host's SDK: builds a line segment between the points it is given.
namespace ArcGIS.Core.Geometry {
	public sealed class LineBuilderEx {
		public static LineSegment CreateLineSegment(MapPoint startPoint, MapPoint endPoint, SpatialReference spatialReference = null) =>
			new LineSegment(startPoint, endPoint, spatialReference);
		public static LineSegment CreateLineSegment(Coordinate2D startCoordinate, Coordinate2D endCoordinate, SpatialReference spatialReference = null) =>
			new LineSegment(new MapPoint(startCoordinate.X, startCoordinate.Y, 0, false, spatialReference), new MapPoint(endCoordinate.X, endCoordinate.Y, 0, false, spatialReference), spatialReference);
	}
}
