namespace SoldeVik.TelroDor.Internal
{
    internal static class bsx
    {
        public static void qgu(StyleMap pair, StyleMap.StyleMapKey key) => pair.Key = key;
    }
}
