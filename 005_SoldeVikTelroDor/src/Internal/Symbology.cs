/*
 * Contracts over ArcGIS Pro CIM types: a palette with two colors and an RGB builder, and a factory
 * for markers, strokes, fills, point, line, polygon, text and multilayer symbols.
 */
using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
	internal interface IColorPalette
	{
		CIMColor PrimaryColor { get; }
		CIMColor SecondaryColor { get; }
		/// <summary>
		/// Alpha defaults to 100, the opaque end of the 0 to 100 transparency scale that CIM colors
		/// use.
		/// </summary>
		CIMRGBColor CreateRgbColor(double red, double green, double blue, double alpha = 100d);
	}

	internal interface ISymbolFactory
	{
		CIMStroke DefaultStroke { get; }
		CIMTextSymbol DefaultTextSymbol { get; }
		CIMMarker CreateMarker(string name);
		CIMStroke CreateStroke();
		CIMStroke CreateStroke(CIMColor color);
		CIMStroke CreateStroke(CIMColor color, double width);
		CIMFill CreateFill(CIMColor color);
		CIMPointSymbol CreatePointSymbol(CIMMarker marker);
		CIMLineSymbol CreateLineSymbol(CIMColor color);
		CIMLineSymbol CreateLineSymbol(CIMStroke stroke);
		CIMPolygonSymbol CreatePolygonSymbol(CIMFill fill, CIMStroke stroke);
		CIMTextSymbol CreateTextSymbol();
		CIMTextSymbol CreateTextSymbol(double size);
		CIMTextSymbol CreateTextSymbol(CIMColor color, double size);
		CIMTextSymbol CreateTextSymbol(CIMColor color, double size, string fontFamily);
		/// <summary>
		/// The new() constraint lets an implementation create an instance of T directly from the
		/// given symbol layers.
		/// </summary>
		T CreateMultiLayerSymbol<T>(params CIMSymbolLayer[] layers) where T : CIMMultiLayerSymbol, new();
	}
}
