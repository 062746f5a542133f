using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0874
    {
        public static double Invoke(EllipticArcSegment arc, Segment target) => new EllipticArcAnalyzer(arc).GetSegmentDistance(target);
    }
}
