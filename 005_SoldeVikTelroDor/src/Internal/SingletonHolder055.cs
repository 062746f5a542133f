namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder055
{
    public static bool ehza(SpatialSelectionCursor cursor) => cursor.UseSelection;
}
