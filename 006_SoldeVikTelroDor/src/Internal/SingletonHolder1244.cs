using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1244
    {
        public static CubicBezierSegment wsm(CubicBezierSegment segment, SpatialReference spatialReference) =>
            CubicBezierBuilderEx.CreateCubicBezierSegment(segment.StartPoint, segment.ControlPoint1, segment.ControlPoint2, segment.EndPoint, spatialReference);
    }
}
