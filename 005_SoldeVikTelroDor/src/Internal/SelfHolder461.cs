namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder461
{
    public static void dvsm(ThiessenPolygonBuilder builder, FieldCapitalizationSettings[] fields) => builder.Fields = fields;
    public static void SetItems(FeatureQueryCursor cursor, FieldCapitalizationSettings[] fields) => cursor.Buffer = fields;
}
