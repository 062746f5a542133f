using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class PolylineMeasurer
    {
        public static MapPoint QueryPointAndDistance(IGeometryEngine engine, Polyline polyline, SegmentExtensionType extension, MapPoint point, AsRatioOrLength asRatioOrLength, ref double distanceAlongCurve, ref double distanceFromCurve, ref LeftOrRightSide side) => engine.QueryPointAndDistance(polyline, extension, point, asRatioOrLength, out distanceAlongCurve, out distanceFromCurve, out side);
    }
}
