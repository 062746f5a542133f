namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder41911
{
    public static void dyom(SplitPolygonsCursor cursor, string fieldName) => cursor.BufferField = fieldName;
}
