using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The points where two polylines cross or touch.
/// </summary>
internal static class SingletonHolder005
{
    public static IEnumerable<MapPoint> GetIntersectionPoints(Polyline first, Polyline second) => SingletonHolder002.GetIntersectionPoints(first, second, false);
}
