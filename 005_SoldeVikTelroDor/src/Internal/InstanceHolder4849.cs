using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A projection transformation through a datum transformation.
/// </summary>
internal static class InstanceHolder4849
{
    public static ProjectionTransformation duhm(SpatialReference source, SpatialReference target, DatumTransformation transformation) => ProjectionTransformation.Create(source, target, transformation);
}
