namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder124
{
    public static KmlFeature fjdb(KmlFeature feature) => feature.Parent;
}
