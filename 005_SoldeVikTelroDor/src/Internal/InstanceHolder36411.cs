using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Adds a segment to a group of segments unless it is the group's last already (a direction change splitter adds the current segment
/// on each step and again when the next one goes on in its direction).
/// </summary>
internal static class InstanceHolder36411
{
    public static void dtyg(List<Segment> segments, Segment segment)
    {
        if (segments.Count == 0 || !ReferenceEquals(segments[segments.Count - 1], segment))
            segments.Add(segment);
    }
}
