using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The points of a multipoint.
/// </summary>
internal static class SelfHolder0103
{
    public static IEnumerable<MapPoint> dvwo(Multipoint multipoint) => multipoint.Points;
}
