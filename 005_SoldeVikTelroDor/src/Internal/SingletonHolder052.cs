namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder052
{
    public static FeatureSource ehyu(SpatialSelectionCursor cursor) => cursor.Table;
}
