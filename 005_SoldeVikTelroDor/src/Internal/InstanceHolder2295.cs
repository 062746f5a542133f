using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a DiscreteColor raster colourizer from its JSON.
/// </summary>
internal static class InstanceHolder2295
{
    public static CIMRasterDiscreteColorColorizer exmo(string json, JsonDeserializationSettings settings) => CIMRasterDiscreteColorColorizer.FromJson(json);
}
