using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0444
    {
        public static SpatialReference wmi(SpatialReference spatialReference) => spatialReference.Gcs;
    }
}
