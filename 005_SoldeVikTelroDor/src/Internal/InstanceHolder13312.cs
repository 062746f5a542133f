using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder13312
{
    public static SpatialReference dtgm(FeatureSource source) => source.SpatialReference;
    public static SpatialReference GetSpatialReference(FeatureSource source) => source.SpatialReference;
    public static SpatialReference Invoke(FeatureSource source) => source.SpatialReference;
}
