using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Vertex lists.
/// </summary>
internal static class MapPointListExtensions
{
    /// <summary>
    /// Removes the points that repeat the coordinates of an earlier one.
    /// </summary>
    public static void RemoveDuplicates(this List<MapPoint> points)
    {
        var seen = new HashSet<(double, double)>();
        points.RemoveAll(point => !seen.Add((point.X, point.Y)));
    }
}
