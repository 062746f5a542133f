using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a RGB raster colourizer from its JSON.
/// </summary>
internal static class InstanceHolder2305
{
    public static CIMRasterRGBColorizer exmq(string json, JsonDeserializationSettings settings) => CIMRasterRGBColorizer.FromJson(json);
}
