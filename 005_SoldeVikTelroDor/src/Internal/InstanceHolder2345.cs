using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a raster colourizer from its JSON (none for no text).
/// </summary>
internal static class InstanceHolder2345
{
    public static CIMRasterColorizer exmy(string json) => string.IsNullOrEmpty(json) ? null : CIMObject.FromJson(json) as CIMRasterColorizer;
}
