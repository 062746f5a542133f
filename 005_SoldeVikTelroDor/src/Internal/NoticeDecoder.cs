using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Adds the points as a part of a polyline, without repeated points.
/// </summary>
internal static class NoticeDecoder
{
    public static void ehma(PolylineBuilderEx builder, IEnumerable<MapPoint> points) => GeometryConversion.AddDistinctPart(builder, points);
}
