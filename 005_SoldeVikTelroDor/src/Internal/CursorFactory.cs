using ArcGIS.Core.Data;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Opens a feature query's cursor.
/// </summary>
internal static class CursorFactory
{
    public static RowCursor Open(FeatureQuery query, ICancelTracker cancelTracker, out long count) => query.OpenCursor(cancelTracker, out count);
}
