namespace SoldeVik.TelroDor.Internal
{
    internal static class brq
    {
        public static void qeg(LabelStyle style, float? scale) => style.Scale = scale;
    }
}
