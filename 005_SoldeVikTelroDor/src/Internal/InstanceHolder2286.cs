using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a ColorMap raster colourizer from its JSON.
/// </summary>
internal static class InstanceHolder2286
{
    public static CIMRasterColorMapColorizer exmm(string json, JsonDeserializationSettings settings) => CIMRasterColorMapColorizer.FromJson(json);
}
