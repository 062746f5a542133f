using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Adds a segment to a list of segments.
/// </summary>
internal static class InstanceHolder36411
{
    public static void dtyg(List<Segment> segments, Segment segment) => segments.Add(segment);
}
