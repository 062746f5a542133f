namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The feature source behind a data source (null for a table).
/// </summary>
internal static class SelfHolder0333
{
    public static FeatureSource GetFeatureSource(IDataSource source) => source.ToFeatureSource();
}
