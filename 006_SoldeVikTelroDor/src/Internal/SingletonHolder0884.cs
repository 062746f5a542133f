using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0884
    {
        public static CubicBezierSegment Invoke(Segment segment) => (CubicBezierSegment)segment;

        public static CubicBezierCurve wps(Segment segment) => new CubicBezierCurve(segment);
    }
}
