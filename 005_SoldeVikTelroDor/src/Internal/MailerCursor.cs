using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The points of KML coordinates, in WGS 1984.
/// </summary>
internal static class MailerCursor
{
    public static IEnumerable<MapPoint> ehlo(List<Coordinate> coordinates, bool hasZ) => coordinates.ToMapPointsFromList(hasZ);
}
