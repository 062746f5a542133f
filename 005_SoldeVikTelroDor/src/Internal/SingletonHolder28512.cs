using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Densifies a geometry by a segment length (curves become straight segments).
/// </summary>
internal static class SingletonHolder28512
{
    public static Geometry dyee(IGeometryEngine engine, Geometry geometry, double length) => engine.DensifyByLength(geometry, length);
}
