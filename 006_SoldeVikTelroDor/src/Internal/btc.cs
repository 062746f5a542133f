using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class btc
    {
        public static LineStyle qhe(CIMLineSymbol symbol, byte transparency) => SymbolConverter.ToLineStrokeSymbol(symbol, transparency);
    }
}
