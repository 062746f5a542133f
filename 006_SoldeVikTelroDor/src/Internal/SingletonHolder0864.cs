using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0864
    {
        public static EllipticArcSegment Invoke(Segment segment) => (EllipticArcSegment)segment;

        public static EllipticArcAnalyzer CreateEllipticArcAnalyzer(Segment segment) => new EllipticArcAnalyzer(segment);
    }
}
