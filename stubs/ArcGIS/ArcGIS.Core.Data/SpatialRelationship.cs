// Stand-in for the GIS host's SDK: the relation a spatial filter asks for.
namespace ArcGIS.Core.Data {
	public enum SpatialRelationship { Undefined, Intersects, EnvelopeIntersects, IndexIntersects, Touches, Overlaps, Crosses, Within, Contains, Relation }
}
