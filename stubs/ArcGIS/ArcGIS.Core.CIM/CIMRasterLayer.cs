// Stand-in for the GIS host's SDK: the definition of a raster layer (held, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMRasterLayer : CIMBaseLayer {
	}
}
