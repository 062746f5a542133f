namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder050
{
    public static FeatureSource ehyq(SpatialSelectionCursor cursor) => cursor.Table;
}
