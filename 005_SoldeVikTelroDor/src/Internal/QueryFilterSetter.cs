using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a feature query's filter.
/// </summary>
internal static class QueryFilterSetter
{
    public static void SetFilter(FeatureQuery query, QueryFilter filter) => query.Filter = filter;
}
