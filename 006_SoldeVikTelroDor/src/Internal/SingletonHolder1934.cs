using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1934
    {
        public static byte[] wxu(Geometry geometry) => GeometryWkbExtensions.ToWkb(geometry);
    }
}
