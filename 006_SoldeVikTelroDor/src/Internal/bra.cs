namespace SoldeVik.TelroDor.Internal
{
    internal static class bra
    {
        public static SymbolRenderer qda() => new SymbolRenderer();
    }
}
