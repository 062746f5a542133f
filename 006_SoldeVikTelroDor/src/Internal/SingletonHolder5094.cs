using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder5094
    {
        public static GeometryType xwc(QueryOptions options) => options.GeometryType;
    }
}
