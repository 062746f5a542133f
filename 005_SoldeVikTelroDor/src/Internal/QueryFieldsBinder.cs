namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets the fields a feature query reads.
/// </summary>
internal static class QueryFieldsBinder
{
    public static void SetFields(FeatureQuery query, string[] fields) => query.Fields = fields;
}
