namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder41411
{
    public static void dyoc(SplitPolygonsCursor cursor, FeatureSource source) => cursor.FeatureLayer = source;
}
