using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a line's or area's vertices.
/// </summary>
internal static class InstanceHolder30411
{
    public static IEnumerable<MapPoint> GetPoints(Multipart shape) => shape.Points;
}
