using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0254
    {
        public static string wkw(SpatialReference spatialReference) => spatialReference.Wkt;
    }
}
