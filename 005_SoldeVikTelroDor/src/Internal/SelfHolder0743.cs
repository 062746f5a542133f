using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a layer's geometry type.
/// </summary>
internal static class SelfHolder0743
{
    public static GeometryType GetGeometryType(FeatureSource source) => source.GetGeometryType();
}
