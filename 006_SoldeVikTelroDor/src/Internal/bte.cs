using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class bte
    {
        public static PolyStyle qhi(CIMPolygonSymbol symbol, byte transparency) => SymbolConverter.ToPolygonSymbol(symbol, transparency);
    }
}
