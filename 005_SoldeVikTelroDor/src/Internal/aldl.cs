using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Counts the rows of a table that a filter lets through.
/// </summary>
internal static class aldl
{
    public static long ewgn(Table table, QueryFilter filter) => table.GetCount(filter);
}
