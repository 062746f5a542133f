// Stand-in for the GIS host's SDK: a raster colourizer as a vector field (a holder, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMRasterVectorFieldColorizer : CIMRasterColorizer {
		public static new CIMRasterVectorFieldColorizer FromJson(string json) => (CIMRasterVectorFieldColorizer)CIMObject.FromJson(json);
	}
}
