namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Makes a feature query.
/// </summary>
internal static class QueryContextFactory
{
    public static FeatureQuery Create() => new FeatureQuery();
}
