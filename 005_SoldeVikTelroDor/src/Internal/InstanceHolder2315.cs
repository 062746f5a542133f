using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a Stretch raster colourizer from its JSON.
/// </summary>
internal static class InstanceHolder2315
{
    public static CIMRasterStretchColorizer exms(string json, JsonDeserializationSettings settings) => CIMRasterStretchColorizer.FromJson(json);
}
