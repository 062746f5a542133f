namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder053
{
    public static Distance ehyw(SpatialSelectionCursor cursor) => cursor.Context;
}
