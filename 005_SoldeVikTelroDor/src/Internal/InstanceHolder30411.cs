using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The points of a polyline or polygon.
/// </summary>
internal static class InstanceHolder30411
{
    public static IEnumerable<MapPoint> dttq(Multipart multipart) => multipart.Points;

    public static IEnumerable<MapPoint> GetPoints(Multipart shape) => shape.Points;
}
