using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The points where two geometries meet.
/// </summary>
internal static class SingletonHolder002
{
    public static IEnumerable<MapPoint> GetIntersectionPoints(Geometry first, Geometry second, bool useZ)
    {
        Geometry points = GeometryEngine.Instance.Intersection(first, second, GeometryDimensionType.EsriGeometry0Dimension);
        return points switch
        {
            MapPoint point => point.IsEmpty ? Enumerable.Empty<MapPoint>() : new[] { point },
            Multipoint multipoint => multipoint.Points,
            _ => null
        };
    }
}
