using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0244
    {
        public static string wku(SpatialReference spatialReference) => spatialReference.Wkt;
    }
}
