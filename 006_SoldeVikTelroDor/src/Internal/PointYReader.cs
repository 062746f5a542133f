using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class PointYReader
    {
        public static double nuq(MapPoint point) => point.Y;
    }
}
