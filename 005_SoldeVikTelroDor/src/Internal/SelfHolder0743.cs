using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder0743
{
    public static GeometryType Invoke(FeatureSource source) => source.GetGeometryType();
    public static GeometryType GetGeometryType(FeatureSource source) => source.GetGeometryType();
}
