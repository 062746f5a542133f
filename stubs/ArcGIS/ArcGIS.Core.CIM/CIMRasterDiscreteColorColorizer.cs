// Stand-in for the GIS host's SDK: a raster colourizer in discrete colours (a holder, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMRasterDiscreteColorColorizer : CIMRasterColorizer {
		public static new CIMRasterDiscreteColorColorizer FromJson(string json) => (CIMRasterDiscreteColorColorizer)CIMObject.FromJson(json);
	}
}
