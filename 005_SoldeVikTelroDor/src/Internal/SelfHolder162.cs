namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder162
{
    public static void fjfz(KmlFeature feature, string value) => feature.Description = value;
}
