// Stand-in for the GIS host's SDK: the kinds of segment.
namespace ArcGIS.Core.Geometry {
	public enum SegmentType { Line, Bezier, EllipticArc }
}
