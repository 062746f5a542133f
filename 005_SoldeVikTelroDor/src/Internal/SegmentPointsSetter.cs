using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a GPX track segment's points.
/// </summary>
internal static class SegmentPointsSetter
{
    public static void SetPoints(GpxTrackSegment segment, IList<IPoint2D> points) => segment.TrackPoints = points;
}
