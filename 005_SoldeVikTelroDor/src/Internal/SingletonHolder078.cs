namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder078
{
    public static void eiau(SpatialSelectionCursor cursor, FeatureSource overlay) => cursor.Table = overlay;
}
