namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder159
{
    public static void fjft(KmlFeature feature, string value) => feature.Address = value;
}
