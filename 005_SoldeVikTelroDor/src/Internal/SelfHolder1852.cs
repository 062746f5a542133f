using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder1852
{
    public static void duxg(QueryFilter filter, string whereClause) => filter.WhereClause = whereClause;
}
