// Stand-in for the GIS host's SDK: a symbol made of symbol layers, in drawing order (held, not drawn). Its colour is that of its
// first main layer that has one (polygon: fills, line: strokes, point: markers; else any layer); setting it sets every main layer's
// colour (solid fills and strokes, and a marker's own symbols).
using System.Linq;

namespace ArcGIS.Core.CIM {
	public abstract class CIMMultiLayerSymbol : CIMSymbol {
		public CIMSymbolLayer[] SymbolLayers { get; set; }

		private protected virtual bool IsMainLayer(CIMSymbolLayer layer) => true;

		public override CIMColor GetColor() {
			var layers = SymbolLayers ?? new CIMSymbolLayer[0];
			return layers.Where(IsMainLayer).Select(ColorOf).FirstOrDefault(color => color != null) ?? layers.Select(ColorOf).FirstOrDefault(color => color != null);
		}

		public override void SetColor(CIMColor color) {
			foreach (var layer in (SymbolLayers ?? new CIMSymbolLayer[0]).Where(IsMainLayer)) {
				switch (layer) {
					case CIMSolidFill fill: fill.Color = color; break;
					case CIMSolidStroke stroke: stroke.Color = color; break;
					case CIMCharacterMarker character: character.Symbol?.SetColor(color); break;
					case CIMVectorMarker vector:
						foreach (var graphic in vector.MarkerGraphics ?? new CIMMarkerGraphic[0]) graphic.Symbol?.SetColor(color);
						break;
				}
			}
		}

		private protected static CIMColor ColorOf(CIMSymbolLayer layer) => layer switch {
			CIMSolidFill fill => fill.Color,
			CIMSolidStroke stroke => stroke.Color,
			CIMCharacterMarker character => character.Symbol?.GetColor(),
			CIMVectorMarker vector => vector.MarkerGraphics?.Select(graphic => graphic.Symbol?.GetColor()).FirstOrDefault(color => color != null),
			_ => null,
		};
	}
}
