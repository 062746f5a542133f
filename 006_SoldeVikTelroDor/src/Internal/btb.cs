using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class btb
    {
        public static CIMPolygonSymbol qhc(CIMTextSymbol symbol) => symbol.Symbol;
    }
}
