namespace SoldeVik.TelroDor.Internal
{
    internal static class ara
    {
        public static FillOptions2 ocx() => new FillOptions2();
    }
}
