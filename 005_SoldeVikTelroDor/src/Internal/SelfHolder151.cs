namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder151
{
    public static string fjfd(KmlFeature feature) => feature.Name;
}
