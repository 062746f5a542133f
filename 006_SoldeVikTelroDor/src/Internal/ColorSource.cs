namespace SoldeVik.TelroDor.Internal
{
    internal static class ColorSource
    {
        public static IColorPalette Instance => ColorPresets.Instance;
    }
}
