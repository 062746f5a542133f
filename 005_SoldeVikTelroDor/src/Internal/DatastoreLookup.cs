using System;
using System.Threading.Tasks;
using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Opens the datastore at a path with an opener.
/// </summary>
internal static class DatastoreLookup
{
    public static Task<Tuple<Datastore, FeatureDatasetDefinition>> OpenAsync(IDatastoreOpener opener, string path) => opener.TryReopen(path);
}
