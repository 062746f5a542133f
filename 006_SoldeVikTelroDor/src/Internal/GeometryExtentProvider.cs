using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class GeometryExtentProvider
    {
        public static Envelope qtm(Geometry geometry) => geometry.Extent;
    }
}
