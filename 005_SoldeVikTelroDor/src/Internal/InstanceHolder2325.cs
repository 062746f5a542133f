using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a UniqueValue raster colourizer from its JSON.
/// </summary>
internal static class InstanceHolder2325
{
    public static CIMRasterUniqueValueColorizer exmu(string json, JsonDeserializationSettings settings) => CIMRasterUniqueValueColorizer.FromJson(json);
}
