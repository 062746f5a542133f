using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets the where clause of a query filter.
/// </summary>
internal static class wfd
{
    public static void dskg(QueryFilter filter, string whereClause) => filter.WhereClause = whereClause;
}
