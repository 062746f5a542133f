using ArcGIS.Core.Geometry;
using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Hands the points, and their count, to the polyline-from-points codec.
/// </summary>
internal static class SingletonHolder2694
{
    public static void AddPoints(AlignmentSerializer serializer, IEnumerable<MapPoint2> points)
    {
        List<MapPoint2> list = points.ToList();
        serializer.SetSourceId(list.Count);
        serializer.SetSource(list);
    }
}
