// Stand-in for the GIS host's SDK: a transformation between datums (held, not computed).
namespace ArcGIS.Core.Geometry {
	public abstract class DatumTransformation {
		public string Name { get; protected set; }
	}
}
