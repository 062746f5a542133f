namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets the layer a feature query reads.
/// </summary>
internal static class QueryFilterBinder
{
    public static void SetSource(FeatureQuery query, FeatureSource source) => query.Source = source;

    // The source a feature query reads.
    public static void WithProcessorOptions(FeatureQuery query, DataSource source) => query.Source = source;
}
