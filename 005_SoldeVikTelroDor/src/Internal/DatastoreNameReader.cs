using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

internal static class DatastoreNameReader
{
    public static string drui(Datastore datastore) => datastore.GetDatastorePath();
}
