// Stand-in for the GIS host's SDK: a point symbol (held, not drawn): its colour is its markers'.
namespace ArcGIS.Core.CIM {
	public class CIMPointSymbol : CIMMultiLayerSymbol {
		private protected override bool IsMainLayer(CIMSymbolLayer layer) => layer is CIMMarker;
	}
}
