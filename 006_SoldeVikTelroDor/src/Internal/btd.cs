using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class btd
    {
        public static LineStyle qhg(CIMPolygonSymbol symbol, byte transparency) => SymbolConverter.ToPolygonOutline(symbol, transparency);
    }
}
