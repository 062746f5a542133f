namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder181
{
    public static string fjhl(KmlFeature feature) => feature.Description;
}
