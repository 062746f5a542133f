namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder358
    {
        public static void pob(LabelSettings settings, bool showLabels) => settings.ShowLabels = showLabels;
    }
}
