using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0824
    {
        public static double Invoke(LineSegment line, Segment target) => new PolylineAnalyzer(line).MeasureDistance(target);
    }
}
