// Stand-in for the GIS host's SDK: a polygon symbol (held, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMPolygonSymbol : CIMMultiLayerSymbol {
	}
}
