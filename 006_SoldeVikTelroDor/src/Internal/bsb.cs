using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class bsb
    {
        public static SymbolReferenceRegistry.SymbolReference qfc(SymbolReferenceRegistry registry, CIMSymbol symbol) => registry.CreateSymbolReference(symbol);
    }
}
