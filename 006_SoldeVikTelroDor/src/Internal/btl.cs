namespace SoldeVik.TelroDor.Internal
{
    internal static class btl
    {
        public static double qhw(SymbolRenderer.SymbolSize size) => size.Size;
    }
}
