namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder323
    {
        public static float? plj(LineStyle style) => style.Width;
    }
}
