using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A segment's start point.
/// </summary>
internal static class InstanceHolder30711
{
    public static MapPoint dttw(Segment segment) => segment.StartPoint;
}
