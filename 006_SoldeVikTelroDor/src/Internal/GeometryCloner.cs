using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class GeometryCloner
    {
        public static T Clone<T>(T geometry, bool copy) where T : Geometry => (T)geometry?.Clone();

        public static T SimplifyGeometryEx<T>(T geometry, bool forceSimplify) where T : Geometry => (T)GeometryEngine.Instance.SimplifyAsFeature(geometry, forceSimplify);
    }
}
