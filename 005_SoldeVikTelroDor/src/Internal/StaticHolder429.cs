using SoldeVik.TelroDor.Objects.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The geometry type of a layer with geometry.
/// </summary>
internal static class StaticHolder429
{
    public static GeometryType cxeq(IGeometryLayer layer) => layer.ShapeType;
}
