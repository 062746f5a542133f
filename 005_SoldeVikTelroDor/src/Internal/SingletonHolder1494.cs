using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Tells whether a segment is a curve (not a straight line).
/// </summary>
internal static class SingletonHolder1494
{
    public static bool fewe(Segment segment) => segment.SegmentType != SegmentType.Line;
}
