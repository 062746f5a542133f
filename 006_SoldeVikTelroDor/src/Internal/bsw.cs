namespace SoldeVik.TelroDor.Internal
{
    internal static class bsw
    {
        public static StyleMap qgs() => new StyleMap();
    }
}
