using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class ControlPoint2Getter
    {
        public static Coordinate2D qvc(CubicBezierSegment segment) => segment.ControlPoint2;
    }
}
