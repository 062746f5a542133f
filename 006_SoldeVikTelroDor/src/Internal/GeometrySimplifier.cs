using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class GeometrySimplifier
    {
        public static Polyline Simplify(Polyline polyline, SimplifyType simplifyType, bool forceSimplify) => GeometryEngine.Instance.SimplifyPolyline(polyline, simplifyType, forceSimplify);
    }
}
