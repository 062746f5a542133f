using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a CMYK raster colourizer from its JSON.
/// </summary>
internal static class InstanceHolder2276
{
    public static CIMRasterCMYKColorizer exmk(string json, JsonDeserializationSettings settings) => CIMRasterCMYKColorizer.FromJson(json);
}
