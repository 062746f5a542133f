namespace SoldeVik.TelroDor.Internal
{
    internal static class bsh
    {
        public static bool qfo(LabelSettings settings) => settings.ShowLabels;
    }
}
