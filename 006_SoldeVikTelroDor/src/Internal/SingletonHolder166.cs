using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder166
    {
        public static GeometryType ozh(Geometry geometry) => geometry.GeometryType;
    }
}
