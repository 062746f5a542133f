namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder348
    {
        public static void pnh(StyleSettings settings, double transparency) => settings.Size = transparency;
    }
}
