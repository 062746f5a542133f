using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder013
{
    public static bool ehvs(RowCursor cursor, ref Row row)
    {
        if (!cursor.MoveNext())
            return false;
        row = cursor.Current;
        return true;
    }
}
