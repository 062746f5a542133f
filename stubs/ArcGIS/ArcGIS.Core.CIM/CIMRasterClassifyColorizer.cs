// Stand-in for the GIS host's SDK: a raster colourizer by classes of values (a holder, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMRasterClassifyColorizer : CIMRasterColorizer {
		public static new CIMRasterClassifyColorizer FromJson(string json) => (CIMRasterClassifyColorizer)CIMObject.FromJson(json);
	}
}
