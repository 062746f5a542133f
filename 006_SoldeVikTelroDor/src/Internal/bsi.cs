using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class bsi
    {
        public static LabelStyle qfq(CIMTextSymbol symbol, byte transparency) => SymbolConverter.ToTextSymbol(symbol, transparency);
    }
}
