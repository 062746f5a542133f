// Stand-in for the GIS host's SDK: a spatial reference, known by its well-known id.
namespace ArcGIS.Core.Geometry {
	public class SpatialReference {
		internal SpatialReference(int wkid) { Wkid = wkid; }
		public int Wkid { get; }
	}
}
