namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder41511
{
    public static void dyoe(SplitPolygonsCursor cursor, bool selectedOnly) => cursor.SelectedOnly = selectedOnly;
}
