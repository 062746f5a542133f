namespace SoldeVik.TelroDor.Internal
{
    internal static class bsd
    {
        public static void qfg(SymbolReferenceRegistry registry, SymbolReferenceRegistry.SymbolReference reference) => registry.AddSymbolReference(reference);
    }
}
