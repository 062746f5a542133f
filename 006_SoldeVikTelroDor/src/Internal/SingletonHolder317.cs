namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder317
    {
        public static ColorStyle.Color pkx(ColorStyle style) => style.ColorValue;
    }
}
