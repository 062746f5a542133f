// Stand-in for the GIS host's SDK: builds CIM symbols from the colours, sizes and layers given: strokes and fills of a colour,
// markers (a vector marker whose graphic is filled with the colour; the style's outline isn't drawn), and symbols holding them.
// A symbol built from nothing holds no layers.
using ArcGIS.Core.CIM;

namespace ArcGIS.Desktop.Mapping {
	public class SymbolFactory {
		public static SymbolFactory Instance { get; } = new SymbolFactory();

		public CIMStroke ConstructStroke(CIMColor color, double width, SimpleLineStyle lineStyle = SimpleLineStyle.Solid) => new CIMSolidStroke { Color = color, Width = width };

		// A stroke that draws nothing.
		public CIMStroke ConstructNullStroke() => new CIMSolidStroke { Enable = false };

		public CIMFill ConstructSolidFill(CIMColor color) => new CIMSolidFill { Color = color };

		// A picture marker whose URL holds the file's picture (a data URL of its bytes, typed by its extension).
		public CIMMarker ConstructMarkerFromFile(string filePath) => new CIMPictureMarker {
			URL = $"data:image/{System.IO.Path.GetExtension(filePath).TrimStart('.').ToLowerInvariant()};base64,{System.Convert.ToBase64String(System.IO.File.ReadAllBytes(filePath))}",
		};

		public CIMMarker ConstructMarker(CIMColor color, double size, SimpleMarkerStyle markerStyle) => new CIMVectorMarker {
			Size = size,
			MarkerGraphics = new[] { new CIMMarkerGraphic { Symbol = new CIMPolygonSymbol { SymbolLayers = new CIMSymbolLayer[] { ConstructSolidFill(color) } } } }
		};

		public CIMPointSymbol ConstructPointSymbol(CIMMarker marker) => new CIMPointSymbol { SymbolLayers = new CIMSymbolLayer[] { marker } };

		public CIMPointSymbol ConstructPointSymbol(CIMColor color, double size, SimpleMarkerStyle markerStyle) => ConstructPointSymbol(ConstructMarker(color, size, markerStyle));

		// No size or style given: a marker of the colour only.
		public CIMPointSymbol ConstructPointSymbol(CIMColor color) => ConstructPointSymbol(color, 0, default);

		public CIMLineSymbol ConstructLineSymbol() => new CIMLineSymbol { SymbolLayers = new CIMSymbolLayer[0] };

		public CIMLineSymbol ConstructLineSymbol(CIMStroke stroke) => new CIMLineSymbol { SymbolLayers = new CIMSymbolLayer[] { stroke } };

		public CIMLineSymbol ConstructLineSymbol(CIMColor color, double width, SimpleLineStyle lineStyle = SimpleLineStyle.Solid) =>
			ConstructLineSymbol(ConstructStroke(color, width, lineStyle));

		public CIMPolygonSymbol ConstructPolygonSymbol() => new CIMPolygonSymbol { SymbolLayers = new CIMSymbolLayer[0] };

		public CIMPolygonSymbol ConstructPolygonSymbol(CIMColor color) => new CIMPolygonSymbol { SymbolLayers = new CIMSymbolLayer[] { ConstructSolidFill(color) } };

		public CIMPolygonSymbol ConstructPolygonSymbol(CIMFill fill, CIMStroke outline) => new CIMPolygonSymbol { SymbolLayers = new CIMSymbolLayer[] { outline, fill } };

		public CIMTextSymbol ConstructTextSymbol() => new CIMTextSymbol { Symbol = ConstructPolygonSymbol() };

		public CIMTextSymbol ConstructTextSymbol(CIMColor color) => new CIMTextSymbol { Symbol = ConstructPolygonSymbol(color) };

		public CIMTextSymbol ConstructTextSymbol(CIMColor color, double size) => new CIMTextSymbol { Symbol = ConstructPolygonSymbol(color), Height = size };
	}
}
