using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class cju
    {
        public static bool roq(Geometry geometry) => geometry.IsEmpty;
    }
}
