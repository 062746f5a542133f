namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder0038
{
    public static void ffxw(Polygon2 polygon, MapPoint2[] points) => polygon.SetPoints(points);
}
