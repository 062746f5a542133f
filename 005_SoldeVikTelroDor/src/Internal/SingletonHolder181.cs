using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The row of a table with the object id, or null.
/// </summary>
internal static class SingletonHolder181
{
    public static Row eiis(Table table, long objectId) => table.FindRowByObjectId(objectId);
}
