using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Appends a segment to the polygon being built.
/// </summary>
internal static class InstanceHolder33111
{
    public static void dtvs(PolygonBuilderEx builder, Segment segment, bool startNewPart) => builder.AddSegment(segment, startNewPart);
}
