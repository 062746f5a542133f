using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a Classify raster colourizer from its JSON.
/// </summary>
internal static class InstanceHolder2266
{
    public static CIMRasterClassifyColorizer exmi(string json, JsonDeserializationSettings settings) => CIMRasterClassifyColorizer.FromJson(json);
}
