/*
 * Reads the field list of a display table, first from the underlying table and, if that throws,
 * from the first row a search returns. Each failure is logged as a warning. Null comes back when
 * both attempts fail or the search yields no row.
 */
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Mapping;
using System;
using System.Collections.Generic;
using System.Linq;
using SoldeVik.TelroDor.Logging;

namespace SoldeVik.TelroDor.Internal;

internal static class FieldExtensions
{
    internal static IReadOnlyList<Field> GetFields(this IDisplayTable table)
    {
        var under = table.GetTable();
        try
        {
            return under.GetFields();
        }
        catch (Exception ex)
        {
            M(ex, "Failed to get feature class definition");
        }

        try
        {
            using var rowCursor = table.Search();
            using var rowSample = rowCursor.AsEnumerable().FirstOrDefault();
            if (rowSample != null)
            {
                return rowSample.GetFields();
            }
        }
        catch (Exception ex)
        {
            M(ex, "Failed to get row sample definition");
        }

        return null;
    }

    /// <summary>
    /// Shared warning logger for both failed attempts above.
    /// </summary>
    private static void M(Exception exception, string message) => Logger.Warning(exception, message);
}
