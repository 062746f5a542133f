using ArcGIS.Core.Geometry;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Hands the valued points to the grid interpolation session.
/// </summary>
internal static class SingletonHolder3164
{
    public static void AddPoints(GeometryStreamSession session, IEnumerable<ScaledGeometryRecord<MapPoint2>> points) => session.SetGeometries(points);
}
