// Stand-in for the GIS host's SDK: the colourizer of a raster layer (held, not drawn).
namespace ArcGIS.Core.CIM {
	public abstract class CIMRasterColorizer : CIMObject {
	}
}
