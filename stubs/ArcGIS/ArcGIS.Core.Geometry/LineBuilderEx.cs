// Stand-in for the GIS host's SDK: builds a line segment between the points it is given.
namespace ArcGIS.Core.Geometry {
	public sealed class LineBuilderEx {
		public static LineSegment CreateLineSegment(MapPoint startPoint, MapPoint endPoint, SpatialReference spatialReference = null) =>
			new LineSegment(startPoint, endPoint, spatialReference);
	}
}
