namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder365
    {
        public static void pop(LabelSettings settings, string format) => settings.Format = format;
    }
}
