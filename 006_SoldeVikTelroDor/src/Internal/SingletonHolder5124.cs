using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder5124
    {
        public static Envelope xwi(QueryOptions options) => options.Extent;
    }
}
