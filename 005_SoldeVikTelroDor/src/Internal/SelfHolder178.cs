namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder178
{
    public static bool fjhf(KmlFeature feature) => feature.IsVisible;
}
