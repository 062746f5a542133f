using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A polyline of one segment.
/// </summary>
internal static class MapProcs
{
    public static Polyline CreatePolylineFromSegmentsAndCurves(Segment segment, bool hasZ, SpatialReference spatialReference) => PolylineBuilderEx.CreatePolyline(new[] { segment }, spatialReference, hasZ, false);
}
