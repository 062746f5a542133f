namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder1964
{
    public static Point2D2 fezu() => new Point2D2();
}
