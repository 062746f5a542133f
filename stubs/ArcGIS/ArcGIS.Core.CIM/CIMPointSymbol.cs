// Stand-in for the GIS host's SDK: a point symbol (held, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMPointSymbol : CIMMultiLayerSymbol {
	}
}
