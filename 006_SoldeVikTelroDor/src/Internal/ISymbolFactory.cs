using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    // Makes the host's symbols: strokes, fills, markers and point, line, polygon and text symbols.
    internal interface ISymbolFactory
    {
        CIMStroke DefaultStroke { get; }

        CIMTextSymbol DefaultTextSymbol { get; }

        CIMMarker MakeMarker(string filenameA);

        CIMStroke MakeStroke();

        CIMStroke MakeStroke(CIMColor color);

        CIMStroke MakeStroke(CIMColor color, double width);

        CIMFill MakeFill(CIMColor color);

        CIMPointSymbol MakePointSymbol(CIMMarker marker);

        CIMLineSymbol MakeLineSymbol(CIMColor color);

        CIMLineSymbol MakeLineSymbol(CIMStroke stroke);

        CIMPolygonSymbol MakePolygonSymbol(CIMFill fill, CIMStroke stroke);

        CIMTextSymbol MakeTextSymbol();

        CIMTextSymbol MakeTextSymbol(double fontSize);

        CIMTextSymbol MakeTextSymbol(CIMColor color, double fontSize);

        CIMTextSymbol MakeTextSymbol(CIMColor color, double fontSize, string fontFamilyName);

        T1 Compose<T1>(params CIMSymbolLayer[] aryOfSybmolLayers) where T1 : CIMMultiLayerSymbol, new();
    }
}
