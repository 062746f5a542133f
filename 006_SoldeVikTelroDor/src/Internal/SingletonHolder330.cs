namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder330
    {
        public static float? plx(LabelStyle style) => style.Scale;
    }
}
