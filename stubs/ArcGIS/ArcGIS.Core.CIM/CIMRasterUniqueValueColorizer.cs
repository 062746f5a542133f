// Stand-in for the GIS host's SDK: a raster colourizer by unique values (a holder, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMRasterUniqueValueColorizer : CIMRasterColorizer {
		public static new CIMRasterUniqueValueColorizer FromJson(string json) => (CIMRasterUniqueValueColorizer)CIMObject.FromJson(json);
	}
}
