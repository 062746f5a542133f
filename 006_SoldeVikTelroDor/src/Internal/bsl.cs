namespace SoldeVik.TelroDor.Internal
{
    internal static class bsl
    {
        public static bool qfw(StyleSettings settings) => settings.IsVisible;
    }
}
