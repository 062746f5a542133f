using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A feature query's filter.
/// </summary>
internal static class ProfileSession
{
    public static QueryFilter GetFilter(FeatureQuery query) => query.Filter;
}
