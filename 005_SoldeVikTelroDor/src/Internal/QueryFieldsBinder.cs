namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets the fields a feature query reads.
/// </summary>
internal static class QueryFieldsBinder
{
    public static void SetFields(FeatureQuery query, string[] fields) => query.Fields = fields;

    // Whether a feature query reads the visible rows only (the progress shown while it runs is the processor's).
    public static void WithShowProgressor(FeatureQuery query, bool showProgressor) => query.OnlyVisible = false;
    // Whether a feature query reads the selected rows only.
    public static void SetUseSelection(FeatureQuery query, bool useSelection) => query.UseSelection = useSelection;
}
