using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Hands back the geometry engine.
/// </summary>
internal static class InstanceHolder26211
{
    public static IGeometryEngine dtqk() => GeometryEngine.Instance;
}
