namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A new feature query.
/// </summary>
internal static class QueryContextFactory
{
    public static FeatureQuery Create() => new FeatureQuery();
}
