namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder92
{
    public static MapPoint2 feru(double x, double y) => new MapPoint2(x, y);
}
