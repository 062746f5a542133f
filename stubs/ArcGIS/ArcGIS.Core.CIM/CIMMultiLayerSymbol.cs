// Stand-in for the GIS host's SDK: a symbol made of symbol layers, in drawing order (held, not drawn).
namespace ArcGIS.Core.CIM {
	public abstract class CIMMultiLayerSymbol : CIMSymbol {
		public CIMSymbolLayer[] SymbolLayers { get; set; }
	}
}
