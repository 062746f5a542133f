using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class GeometryChecks
    {
        public static bool IsEmpty(Geometry geometry) => geometry.IsEmpty;
    }
}
