namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder193
{
    public static bool fjij(KmlFeature feature) => feature.HasStringData;
}
