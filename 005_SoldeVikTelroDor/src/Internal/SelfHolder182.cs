namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder182
{
    public static string fjhn(KmlFeature feature) => feature.StyleUrl;
}
