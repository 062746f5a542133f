// Stand-in for the GIS host's SDK: how a curve is extended past its ends when a point is queried along it.
namespace ArcGIS.Core.Geometry {
	public enum SegmentExtensionType { NoExtension = 0, ExtendTangentAtFrom = 1, ExtendTangentAtTo = 2, ExtendTangents = 3 }
}
