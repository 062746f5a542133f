using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a VectorField raster colourizer from its JSON.
/// </summary>
internal static class InstanceHolder2335
{
    public static CIMRasterVectorFieldColorizer exmw(string json, JsonDeserializationSettings settings) => CIMRasterVectorFieldColorizer.FromJson(json);
}
