// Stand-in for the GIS host's SDK: a line symbol (held, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMLineSymbol : CIMMultiLayerSymbol {
	}
}
