using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads the vertices of a part of a line or area: each segment's start point, then the last segment's end point.
/// </summary>
internal static class InstanceHolder35611
{
    public static IEnumerable<MapPoint> GetPoints(ReadOnlySegmentCollection part) => part.Count == 0 ? Enumerable.Empty<MapPoint>() : part.Select(segment => segment.StartPoint).Append(part[part.Count - 1].EndPoint);
}
