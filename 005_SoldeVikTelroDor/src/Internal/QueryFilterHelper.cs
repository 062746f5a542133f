using System;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Narrows a query filter: object ids, a where clause, the object id field among the sub fields (FeatureQuery).
/// </summary>
internal static class QueryFilterHelper
{
    public static void AddObjectIds(QueryFilter filter, IReadOnlyList<long> objectIds) => filter.ObjectIDs = objectIds.ToList();

    public static void AddObjectIds(QueryFilter filter, string oidFieldName, long[] objectIds)
    {
        if (filter.ObjectIDs != null && filter.ObjectIDs.Count > 0)
            objectIds = objectIds.Intersect(filter.ObjectIDs).ToArray();
        filter.ObjectIDs = objectIds;
        if (objectIds.Length == 0 && !String.IsNullOrWhiteSpace(oidFieldName))
            AddWhereClause(filter, oidFieldName + " < 0");
    }

    public static void SetWhereClause(QueryFilter filter, string whereClause) => filter.WhereClause = whereClause;

    public static QueryFilter AddWhereClause(QueryFilter filter, string whereClause)
    {
        if (String.IsNullOrWhiteSpace(whereClause))
            return filter;
        filter.WhereClause = String.IsNullOrWhiteSpace(filter.WhereClause) ? whereClause : $"({filter.WhereClause}) AND ({whereClause})";
        return filter;
    }

    public static void AddOIDField(this QueryFilter filter, string oidFieldName)
    {
        if (String.IsNullOrWhiteSpace(filter.SubFields) || filter.SubFields == "*")
            return;
        string[] fields = filter.SubFields.Split(',', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries);
        if (!fields.Contains(oidFieldName, StringComparer.OrdinalIgnoreCase))
            filter.SubFields = String.Join(',', fields.Append(oidFieldName));
    }
}
