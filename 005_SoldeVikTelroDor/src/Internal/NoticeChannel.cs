using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The points of a KML coordinate list, in WGS 1984.
/// </summary>
internal static class NoticeChannel
{
    public static IEnumerable<MapPoint> ehly(CoordinateList coordinates, bool hasZ) => coordinates.ToMapPointsFromGroup(hasZ);
}
