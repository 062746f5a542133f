/*
 * Extension helpers on tables for fetching one row by object ID, reading the table name and
 * reading field definitions. The row lookup returns null for a negative ID, for no match, and for
 * any exception during the search.
 */
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Mapping;
using System;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class TableExtensions
{
    public static Row FindRowByObjectId(this Table table, long oid)
    {
        // Negative IDs are rejected before any query is built.
        if (oid < 0)
        {
            return null;
        }
        try
        {
            var qf = new QueryFilter();
            qf.ObjectIDs = new[] { oid };
            using var cur = table.Search(qf, false);
            if (cur.MoveNext())
            {
                return cur.Current;
            }
        }
        catch
        {
        }
        return null;
    }

    public static string GetTableName(this Table table)
    {
        if (table is null)
        {
            // A null table is reported as an ArgumentException instead of failing on the
            // definition call.
            throw new ArgumentException("ERROR");
        }
        return table.GetDefinition().GetName();
    }

    public static IReadOnlyList<Field> GetFields(this Table table)
    {
        // The definition is disposed once its fields have been read.
        using var defn = table.GetDefinition();
        return defn.GetFields();
    }
}
