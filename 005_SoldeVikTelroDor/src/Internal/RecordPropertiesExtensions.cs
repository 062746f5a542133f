using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The properties shown for a dataset (name, type, location, spatial reference...).
/// </summary>
internal static class RecordPropertiesExtensions
{
    public static IRecordProperties GetRecordProperties(this Dataset dataset) => new MapLayerInfo(dataset);
}
