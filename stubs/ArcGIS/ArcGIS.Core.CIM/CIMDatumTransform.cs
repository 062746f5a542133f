// Stand-in for the GIS host's SDK: a datum transformation a map's definition names for its layers (held).
namespace ArcGIS.Core.CIM {
	public class CIMDatumTransform {
		public ArcGIS.Core.Geometry.DatumTransformation GeoTransformation { get; set; }
	}
}
