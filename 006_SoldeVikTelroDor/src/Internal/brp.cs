namespace SoldeVik.TelroDor.Internal
{
    internal static class brp
    {
        public static void qee(ColorStyle style, ColorStyle.Color color) => style.ColorValue = color;
    }
}
