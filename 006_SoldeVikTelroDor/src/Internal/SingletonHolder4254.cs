using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4254
    {
        public static Envelope xpq(BuildOptions options) => options.Extent;
    }
}
