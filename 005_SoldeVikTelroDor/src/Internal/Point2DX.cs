namespace SoldeVik.TelroDor.Internal;

internal static class Point2DX
{
    public static double ejyk(MapPoint2 point) => point.X;
}
