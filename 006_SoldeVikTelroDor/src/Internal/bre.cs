namespace SoldeVik.TelroDor.Internal
{
    internal static class bre
    {
        public static double qdi(StyleSettings settings) => settings.Size;
    }
}
