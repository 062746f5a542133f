using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class PointXReader
    {
        public static double nuo(MapPoint point) => point.X;
    }
}
