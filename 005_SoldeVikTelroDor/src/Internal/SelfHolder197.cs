namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder197
{
    public static GroundOverlay fjir(KmlFeature parent) => new GroundOverlay(parent);
}
