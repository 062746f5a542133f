namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder051
{
    public static void ehys(SpatialSelectionCursor cursor, FeatureSource overlay) => overlay.GetTable();
}
