namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder313
    {
        public static float? pkp(IconStyle style) => style.Scale;
    }
}
