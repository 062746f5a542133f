namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder0058
{
    public static void ffya(Polyline2 polyline, MapPoint2[] points) => polyline.SetPoints(points);
}
