namespace SoldeVik.TelroDor.Internal
{
    internal static class bsg
    {
        public static string qfm(SymbolReferenceRegistry.SymbolReference reference) => reference.Key;
    }
}
