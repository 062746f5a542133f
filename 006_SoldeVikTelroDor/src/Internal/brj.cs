namespace SoldeVik.TelroDor.Internal
{
    internal static class brj
    {
        public static LabelStyle qds() => new LabelStyle();
    }
}
