using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class ControlPoint1Getter
    {
        public static Coordinate2D quw(CubicBezierSegment segment) => segment.ControlPoint1;
    }
}
