namespace SoldeVik.TelroDor.Internal
{
    internal static class CimContext
    {
        public static ISymbolFactory Instance => SymbolFactory2.Instance;
    }
}
