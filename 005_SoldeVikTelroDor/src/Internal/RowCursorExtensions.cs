using System.Collections.Generic;
using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The rows (or features) of a cursor, one by one.
/// </summary>
internal static class RowCursorExtensions
{
    public static IEnumerable<Row> AsEnumerable(this RowCursor cursor)
    {
        while (cursor.MoveNext())
            yield return cursor.Current;
    }

    public static IEnumerable<Feature> AsFeatures(this RowCursor cursor)
    {
        while (cursor.MoveNext())
            yield return (Feature)cursor.Current;
    }
}
