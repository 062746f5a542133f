using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads the spatial reference GPX coordinates are written in (WGS 1984).
/// </summary>
internal static class InstanceHolder3382
{
    public static SpatialReference GetSpatialReference() => SpatialReferences.WGS84;

    public static SpatialReference eegk() => SpatialReferences.WGS84;
}
