using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The datastore of a table.
/// </summary>
internal static class DatasetMetadataSource
{
    public static Datastore drro(Table table) => table.GetDatastore();

    public static Datastore GetDatastore(Dataset dataset) => dataset.GetDatastore();
}
