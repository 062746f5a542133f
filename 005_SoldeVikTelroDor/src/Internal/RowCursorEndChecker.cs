using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

internal static class RowCursorEndChecker
{
    public static bool MoveNext(RowCursor cursor) => cursor.MoveNext();
}
