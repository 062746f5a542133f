// Stand-in for the GIS host's SDK: a raster layer's attribute table: whether it is editable (held).
namespace ArcGIS.Core.CIM {
	public class CIMRasterTable : CIMObject {
		public bool Editable { get; set; }
	}
}
