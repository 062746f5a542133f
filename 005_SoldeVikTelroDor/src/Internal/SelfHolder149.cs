namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder149
{
    public static void fjez(KmlFeature feature, bool value) => feature.IsVisible = value;
}
