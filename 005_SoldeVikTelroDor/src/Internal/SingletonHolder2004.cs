namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder2004
{
    public static void ffac(Point2D2 point, double y) => point.Y = y;
}
