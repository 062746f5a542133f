using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A polyline of one segment.
/// </summary>
internal static class InstanceHolder31111
{
    public static Polyline ToPolyline(Segment segment, bool hasZ, bool hasM) =>
        PolylineBuilderEx.CreatePolyline(new[] { segment }, segment.SpatialReference, hasZ, hasM);
}
