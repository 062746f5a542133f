using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Adds the segments as a part of a polyline.
/// </summary>
internal static class InstanceHolder36011
{
    public static void dtxy(PolylineBuilderEx builder, IEnumerable<Segment> segments) => builder.AddPart(segments);
}
