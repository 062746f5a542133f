using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0053
    {
        public static bool utt(SpatialReference spatialReference) => spatialReference.IsProjected;
    }
}
