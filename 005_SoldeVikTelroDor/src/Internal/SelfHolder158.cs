namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder158
{
    public static void fjfr(KmlFeature feature, string value) => feature.Name = value;
}
