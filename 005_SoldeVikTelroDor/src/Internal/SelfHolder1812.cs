using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a query filter's where clause.
/// </summary>
internal static class SelfHolder1812
{
    public static void SetWhereClause(QueryFilter filter, string whereClause) => filter.WhereClause = whereClause;
}
