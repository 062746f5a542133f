using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder480
{
    public static void Invoke(SpatialReferenceBase target, SpatialReference spatialReference) => target.SpatialReference = spatialReference;
    public static void SetSpatialReference(SpatialReferenceBase target, SpatialReference spatialReference) => target.SpatialReference = spatialReference;
    public static void dvty(SpatialReferenceBase target, SpatialReference spatialReference) => target.SpatialReference = spatialReference;
}
