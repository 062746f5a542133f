namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder192
{
    public static bool fjih(KmlFeature feature) => feature.HasNumericData;
}
