// Stand-in for the GIS host's SDK: a raster colourizer from red, green and blue bands (a holder, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMRasterRGBColorizer : CIMRasterColorizer {
		public static new CIMRasterRGBColorizer FromJson(string json) => (CIMRasterRGBColorizer)CIMObject.FromJson(json);
	}
}
