using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class bso
    {
        public static SymbolReferenceRegistry.SymbolReference qgc(CIMSymbol symbol, string key) => new SymbolReferenceRegistry.SymbolReference(symbol, key);
    }
}
