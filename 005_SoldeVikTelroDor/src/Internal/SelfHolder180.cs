namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder180
{
    public static string fjhj(KmlFeature feature) => feature.Snippet;
}
