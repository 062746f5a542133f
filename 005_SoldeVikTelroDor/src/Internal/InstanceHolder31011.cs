using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A segment's end point.
/// </summary>
internal static class InstanceHolder31011
{
    public static MapPoint dtuc(Segment segment) => segment.EndPoint;
}
