namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The source a feature query reads.
/// </summary>
internal static class QueryFilterBinder
{
    public static void WithProcessorOptions(FeatureQuery query, DataSource source) => query.Source = source;
}
