namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder148
{
    public static void fjex(KmlFeature feature, bool value) => feature.IsOpen = value;
}
