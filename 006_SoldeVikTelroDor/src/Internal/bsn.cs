using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class bsn
    {
        public static CIMSymbol qga(CIMSymbolReference reference) => reference.Symbol;
    }
}
