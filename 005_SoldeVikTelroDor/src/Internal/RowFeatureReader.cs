using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

internal static class RowFeatureReader
{
    public static Row ReadCurrent(RowCursor cursor) => cursor.Current;
}
