namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder1984
{
    public static void fezy(Point2D2 point, double x) => point.X = x;
}
