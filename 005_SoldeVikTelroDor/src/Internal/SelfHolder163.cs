namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder163
{
    public static void fjgb(KmlFeature feature, string value) => feature.StyleUrl = value;
}
