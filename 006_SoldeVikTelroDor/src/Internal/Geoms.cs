using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class Geoms
    {
        public static double GetGeometryFuzziness(SpatialReference spatialReference) => spatialReference.XYTolerance;
    }
}
