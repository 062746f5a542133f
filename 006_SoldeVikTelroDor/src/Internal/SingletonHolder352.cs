namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder352
    {
        public static void pnp(StyleSettings settings, bool visible) => settings.IsVisible = visible;
    }
}
