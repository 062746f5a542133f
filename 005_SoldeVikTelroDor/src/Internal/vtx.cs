using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The type of a file system datastore.
/// </summary>
internal static class vtx
{
    public static FileSystemDatastoreType drnw(FileSystemConnectionPath connectionPath) => connectionPath.Type;
}
