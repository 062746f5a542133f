using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The datastore of a source (null when it has no table).
/// </summary>
internal static class vvm
{
    public static Datastore drra(IFieldSource source) => source.ToSource()?.GetTable()?.GetDatastore();
}
