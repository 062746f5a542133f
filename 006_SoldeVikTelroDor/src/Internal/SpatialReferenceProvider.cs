using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SpatialReferenceProvider
    {
        public static IGeometryEngine GetConfiguredContext() => GeometryEngine.Instance;
    }
}
