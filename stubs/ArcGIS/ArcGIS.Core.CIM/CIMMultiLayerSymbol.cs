// Stand-in for the GIS host's SDK: a symbol made of symbol layers (held, not drawn).
namespace ArcGIS.Core.CIM {
	public abstract class CIMMultiLayerSymbol : CIMSymbol {
	}
}
