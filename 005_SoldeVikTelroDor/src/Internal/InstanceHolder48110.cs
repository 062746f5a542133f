using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The geographic coordinate system of a spatial reference.
/// </summary>
internal static class InstanceHolder48110
{
    public static SpatialReference duhg(SpatialReference spatialReference) => spatialReference.Gcs;
}
