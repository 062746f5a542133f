using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The spatial reference a datum transformation goes from.
/// </summary>
internal static class InstanceHolder47110
{
    public static SpatialReference dugm(DatumTransformation transformation) => transformation.InputSpatialReference;
}
