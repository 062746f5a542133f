using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class bta
    {
        public static CIMSymbol qha(SymbolReferenceRegistry.SymbolReference reference) => reference.Symbol;
    }
}
