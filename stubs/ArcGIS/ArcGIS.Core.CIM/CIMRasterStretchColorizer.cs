// Stand-in for the GIS host's SDK: a raster colourizer by a stretch of its values (a holder, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMRasterStretchColorizer : CIMRasterColorizer {
		public static new CIMRasterStretchColorizer FromJson(string json) => (CIMRasterStretchColorizer)CIMObject.FromJson(json);
	}
}
