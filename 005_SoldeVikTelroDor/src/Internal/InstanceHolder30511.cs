using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The points of a geometry: a point itself, a multipoint's points, a polyline's or polygon's vertices.
/// </summary>
internal static class InstanceHolder30511
{
    public static IEnumerable<MapPoint> dtts(Geometry geometry) => geometry switch
    {
        MapPoint point => new[] { point },
        Multipoint multipoint => multipoint.Points,
        Multipart multipart => multipart.Points,
        _ => Enumerable.Empty<MapPoint>()
    };
}
