// Stand-in for the GIS host's SDK: the base of the geometry builders, with the one factory the parts call on it (a polyline of one
// segment, built as PolylineBuilderEx builds it).
namespace ArcGIS.Core.Geometry {
	public abstract class GeometryBuilderEx {
		public static Polyline CreatePolyline(Segment segment, SpatialReference spatialReference) => PolylineBuilderEx.CreatePolyline(segment, spatialReference);
	}
}
