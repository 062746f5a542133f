using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class HullParameterSetup
    {
        public static void oaa(SpatialReferenceBase options, SpatialReference spatialReference) => options.SpatialReference = spatialReference;
    }
}
