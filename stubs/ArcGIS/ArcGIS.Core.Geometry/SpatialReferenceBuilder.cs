// Stand-in for the GIS host's SDK: builds a spatial reference from its well-known id or text; no projection engine stands behind it.
namespace ArcGIS.Core.Geometry {
	public static class SpatialReferenceBuilder {
		public static SpatialReference CreateSpatialReference(int wkid) =>
			wkid == SpatialReferences.WGS84.Wkid ? SpatialReferences.WGS84 : new SpatialReference(wkid);
		public static SpatialReference CreateSpatialReference(string wkt) => new SpatialReference(0, null, wkt);
	}
}
