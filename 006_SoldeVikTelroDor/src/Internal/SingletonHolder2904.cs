using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2904
    {
        public static SpatialReference xfg(SpatialReferenceBase options) => options.SpatialReference;
    }
}
