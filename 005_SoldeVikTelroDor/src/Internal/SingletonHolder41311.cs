namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder41311
{
    public static void dyoa(SplitPolygonsCursor cursor, SplitPolygonsMethod method) => cursor.SplitMethod = method;
}
