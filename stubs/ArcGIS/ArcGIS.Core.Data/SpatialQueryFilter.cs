// Stand-in for the GIS host's SDK: a query filter with a geometry and the relation rows must have to it.
namespace ArcGIS.Core.Data {
	public class SpatialQueryFilter : QueryFilter {
		public ArcGIS.Core.Geometry.Geometry FilterGeometry { get; set; }
		public SpatialRelationship SpatialRelationship { get; set; } = SpatialRelationship.Intersects;
		// Held; the stand-in's searches don't depend on it.
		public SearchOrder SearchOrder { get; set; }
	}
}
