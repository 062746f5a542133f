using System.Collections.Generic;
using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The rows of a cursor, one by one.
/// </summary>
internal static class RowCursorExtensions
{
    public static IEnumerable<Row> AsEnumerable(this RowCursor cursor)
    {
        while (cursor.MoveNext())
            yield return cursor.Current;
    }
}
