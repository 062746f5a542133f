using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The datastore a datastore source stands for.
/// </summary>
internal static class DatasetResolver
{
    public static Datastore GetDatastore(DatastoreSource source) => source.Datastore;
}
