namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder0068
{
    public static Polyline2 ffyc(MapPoint2[] points) => new Polyline2(points);
}
