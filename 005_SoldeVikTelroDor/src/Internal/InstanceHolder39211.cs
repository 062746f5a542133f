using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The z tolerance of a spatial reference.
/// </summary>
internal static class InstanceHolder39211
{
    public static double duak(SpatialReference spatialReference) => spatialReference.ZTolerance;
}
