namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder187
{
    public static bool fjhx(KmlFeature feature) => feature.HasTimeSpans;
}
