namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder179
{
    public static bool fjhh(KmlFeature feature) => feature.IsOpen;
}
