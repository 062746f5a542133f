using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Makes the transformation between two spatial references over an extent of interest.
/// </summary>
internal static class InstanceHolder4542
{
    public static ProjectionTransformation CreateTransformation(SpatialReference source, SpatialReference target, Envelope extentOfInterest) => ProjectionTransformation.Create(source, target, extentOfInterest);
}
