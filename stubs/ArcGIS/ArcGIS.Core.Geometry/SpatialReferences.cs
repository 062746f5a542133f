// Stand-in for the GIS host's SDK: the spatial references the host knows by name.
namespace ArcGIS.Core.Geometry {
	public static class SpatialReferences {
		public static SpatialReference WGS84 { get; } = new SpatialReference(4326, AngularUnit.Degrees, null, "GCS_WGS_1984");
		public static SpatialReference WebMercator { get; } = new SpatialReference(3857, LinearUnit.Meters, null, "WGS_1984_Web_Mercator_Auxiliary_Sphere");
	}
}
