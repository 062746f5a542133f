using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Projects a geometry with a transformation.
/// </summary>
internal static class InstanceHolder4552
{
    public static Geometry Project(IGeometryEngine engine, Geometry geometry, ProjectionTransformation transformation) => engine.ProjectEx(geometry, transformation);
}
