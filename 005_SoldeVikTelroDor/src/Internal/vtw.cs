using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The connector of a file system datastore.
/// </summary>
internal static class vtw
{
    public static Connector drnu(FileSystemDatastore datastore) => datastore.GetConnector();
}
