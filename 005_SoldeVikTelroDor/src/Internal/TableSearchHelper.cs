using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

internal static class TableSearchHelper
{
    public static RowCursor Search(Table table, QueryFilter filter, bool useRecyclingCursor) => table.Search(filter, useRecyclingCursor);
}
