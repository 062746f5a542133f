namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder150
{
    public static void fjfb(KmlFeature feature, KmlFeature parent) => feature.Parent = parent;
}
