using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder492
{
    public static void dvuy(RowCursor cursor) => cursor.Dispose();
}
