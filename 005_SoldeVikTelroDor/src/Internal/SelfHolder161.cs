namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder161
{
    public static void fjfx(KmlFeature feature, string value) => feature.Snippet = value;
}
