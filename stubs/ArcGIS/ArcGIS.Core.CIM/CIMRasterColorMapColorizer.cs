// Stand-in for the GIS host's SDK: a raster colourizer through a colour map (a holder, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMRasterColorMapColorizer : CIMRasterColorizer {
		public static new CIMRasterColorMapColorizer FromJson(string json) => (CIMRasterColorMapColorizer)CIMObject.FromJson(json);
	}
}
