using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class aso
    {
        // The spatial reference of KML coordinates: WGS 1984.
        public static SpatialReference ofz() => SpatialReferences.WGS84;
    }
}
