namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder186
{
    public static KmlTimePrimitive fjhv(KmlFeature feature) => feature.Point;
}
