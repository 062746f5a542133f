namespace SoldeVik.TelroDor.Internal
{
    internal static class bst
    {
        public static StyleMap2 qgm() => new StyleMap2();
    }
}
