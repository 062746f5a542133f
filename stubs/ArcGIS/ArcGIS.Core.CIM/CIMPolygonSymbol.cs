// Stand-in for the GIS host's SDK: a polygon symbol (held, not drawn): its colour is its fills', its outline colour its strokes'.
using System.Linq;

namespace ArcGIS.Core.CIM {
	public class CIMPolygonSymbol : CIMMultiLayerSymbol {
		private protected override bool IsMainLayer(CIMSymbolLayer layer) => layer is CIMFill;

		public CIMColor GetOutlineColor() => (SymbolLayers ?? new CIMSymbolLayer[0]).OfType<CIMStroke>().Select(ColorOf).FirstOrDefault(color => color != null);
	}
}
