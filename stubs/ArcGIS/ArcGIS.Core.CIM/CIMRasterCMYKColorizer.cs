// Stand-in for the GIS host's SDK: a raster colourizer from cyan, magenta, yellow and black bands (a holder, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMRasterCMYKColorizer : CIMRasterColorizer {
		public static new CIMRasterCMYKColorizer FromJson(string json) => (CIMRasterCMYKColorizer)CIMObject.FromJson(json);
	}
}
