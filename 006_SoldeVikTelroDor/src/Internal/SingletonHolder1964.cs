using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1964
    {
        public static Point wya(MapPoint point) => point.ToPointData();
    }
}
