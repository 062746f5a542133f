namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether a feature query reads the visible rows only (the progress shown while it runs is the processor's).
/// </summary>
internal static class QueryFieldsBinder
{
    public static void WithShowProgressor(FeatureQuery query, bool showProgressor) => query.OnlyVisible = false;
}
