using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SpatialReferenceFactory
    {
        public static SpatialReference Create() => SpatialReferences.WGS84;
    }
}
