using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Adds the points as a part of a polyline or polygon.
/// </summary>
internal static class InstanceHolder229
{
    public static void eazi(PolylineBuilderEx builder, IEnumerable<MapPoint> points) => builder.AddPart(points);

    public static void eazi(PolygonBuilderEx builder, IEnumerable<MapPoint> points) => builder.AddPart(points);
}
