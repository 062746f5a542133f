using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The properties shown for a datastore.
/// </summary>
internal static class aldo
{
    public static IRecordProperties ewgt(Datastore datastore) => new DatasetInfo(datastore);
}
