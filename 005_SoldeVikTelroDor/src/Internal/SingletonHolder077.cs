namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder077
{
    public static void eias(SpatialSelectionCursor cursor, Distance distance) => cursor.Context = distance;
}
