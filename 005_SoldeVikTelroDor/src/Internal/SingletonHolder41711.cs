namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder41711
{
    public static void dyoi(SplitPolygonsCursor cursor, double distance) => cursor.BufferDistance = distance;
}
