using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A segment's spatial reference.
/// </summary>
internal static class InstanceHolder33011
{
    public static SpatialReference dtvq(Segment segment) => segment.SpatialReference;
}
