using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1224
    {
        public static double wsi(CubicBezierCurve curve, MapPoint point, ref MapPoint nearest) => curve.FindNearestPoint(point, out nearest);
    }
}
