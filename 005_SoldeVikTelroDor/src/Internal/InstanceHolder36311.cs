using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates the line segment between two points.
/// </summary>
internal static class InstanceHolder36311
{
    public static LineSegment dtye(MapPoint start, MapPoint end, SpatialReference spatialReference) => LineBuilderEx.CreateLineSegment(start, end, spatialReference);
}
