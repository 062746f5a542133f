// Stand-in for the GIS host's SDK: the definition of a raster layer: its attribute table (held, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMRasterLayer : CIMBaseLayer {
		public CIMRasterTable AttributeTable { get; set; }
	}
}
