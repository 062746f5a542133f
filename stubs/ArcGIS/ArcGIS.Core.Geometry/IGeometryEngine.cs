// Stand-in for the GIS host's SDK: the relational tests of the host's geometry engine.
namespace ArcGIS.Core.Geometry {
	public interface IGeometryEngine {
		bool Intersects(Geometry geometry1, Geometry geometry2);
		bool Contains(Geometry containing, Geometry contained);
		bool Crosses(Geometry geometry1, Geometry geometry2);
		bool Overlaps(Geometry geometry1, Geometry geometry2);
		bool Touches(Geometry geometry1, Geometry geometry2);
		bool Within(Geometry inner, Geometry outer);
	}
}
