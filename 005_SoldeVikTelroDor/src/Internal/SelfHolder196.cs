namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder196
{
    public static KmlPlacemark fjip(KmlFeature parent) => new KmlPlacemark(parent);
}
