using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class bty
    {
        public static bool qiw(SymbolReferenceRegistry.SymbolReference reference, CIMSymbol symbol) => reference.Equals(symbol);
    }
}
