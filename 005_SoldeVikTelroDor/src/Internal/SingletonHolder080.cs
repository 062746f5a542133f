namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder080
{
    public static void eiay(SpatialSelectionCursor cursor, bool useSelection) => cursor.UseSelection = useSelection;
}
