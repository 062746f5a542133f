using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0934
    {
        public static void Invoke(CubicBezierSegment bezier, Segment target, ref Vector2D pointOnSource, ref Vector2D pointOnTarget) => new CubicBezierCurve(bezier).GetTangents(target, ref pointOnSource, ref pointOnTarget);
    }
}
