using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder25911
{
    public static RowCursor Search(Selection selection, QueryFilter filter, bool useRecyclingCursor) => selection.Search(filter, useRecyclingCursor);
}
