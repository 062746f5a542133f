namespace SoldeVik.TelroDor.Internal;

internal static class Point2DY
{
    public static double ejym(MapPoint2 point) => point.Y;
}
