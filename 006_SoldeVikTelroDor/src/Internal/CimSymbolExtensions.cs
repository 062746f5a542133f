/*
 * Wraps a symbol in a symbol reference, and reads or sets its colour and size through helper calls
 * on the symbol.
 */
using System.Collections.Generic;
using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal;
internal static class CimSymbolExtensions
{
    public static CIMSymbolReference ToSymbolReference(this CIMSymbol symbol)
    {
        CIMSymbolReference reference = new();
        reference.Symbol = symbol;
        return reference;
    }

    public static CIMColor? GetColor(this CIMSymbol symbol)
    {
        var colorList = new List<CIMColor>();
        SymbolColorHelpers.TryCollectSymbolColors(symbol, false, colorList);
        // A colour is returned only when exactly one was collected; none or several give null.
        return colorList.Count == 1 ? colorList[0] : null;

    }

    public static CIMColor? GetPolygonColor(this CIMPolygonSymbol symbol)
    {
        var colorList = new List<CIMColor>();
        SymbolColorHelpers.TryCollectSymbolColors(symbol, true, colorList);
        return colorList.Count == 1 ? colorList[0] : null;
    }

    public static void SetColor(this CIMSymbol symbol, CIMColor color)
    {
        SymbolColorHelpers.ApplyColorToSymbol(symbol, false, color);
    }

    public static double GetSymbolSize(this CIMSymbol symbol)
    {
        // Size is read as the line symbol width.
        return SymbolColorHelpers.GetLargestMarkerExtent(symbol);
    }
}
