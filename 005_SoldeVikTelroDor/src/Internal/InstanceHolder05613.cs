using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The name of a spatial reference's geographic coordinate system (null when it has none).
/// </summary>
internal static class InstanceHolder05613
{
    public static string dtao(SpatialReference spatialReference) => spatialReference?.Gcs?.Name;
}
