// Stand-in for the GIS host's SDK: the kinds of geometry.
namespace ArcGIS.Core.Geometry {
	public enum GeometryType { Unknown, Point, Envelope, Multipoint, Polyline, Polygon, Multipatch, GeometryBag }
}
