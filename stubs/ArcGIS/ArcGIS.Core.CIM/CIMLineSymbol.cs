// Stand-in for the GIS host's SDK: a line symbol (held, not drawn): its colour is its strokes'.
namespace ArcGIS.Core.CIM {
	public class CIMLineSymbol : CIMMultiLayerSymbol {
		private protected override bool IsMainLayer(CIMSymbolLayer layer) => layer is CIMStroke;
	}
}
