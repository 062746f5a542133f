// Stand-in for the GIS host's SDK: the definition of a raster layer: its attribute table and colorizer (held, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMRasterLayer : CIMBaseLayer {
		public CIMDataConnection DataConnection { get; set; }
		public CIMRasterTable AttributeTable { get; set; }
		public CIMRasterColorizer Colorizer { get; set; }
	}
}
