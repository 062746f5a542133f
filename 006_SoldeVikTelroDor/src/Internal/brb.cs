namespace SoldeVik.TelroDor.Internal
{
    internal static class brb
    {
        public static SymbolReferenceRegistry qdc(string prefix, int offset) => new SymbolReferenceRegistry(prefix, offset);
    }
}
