namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder0557
{
    public static Polygon2 fgbw(MapPoint2[] points) => new Polygon2(points);
}
