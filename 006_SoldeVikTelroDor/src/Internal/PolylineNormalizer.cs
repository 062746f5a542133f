using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class PolylineNormalizer
    {
        public static Polyline nvi(Polyline polyline, SpatialReference spatialReference) => PolylineBuilderEx.CreatePolyline(polyline, spatialReference);
    }
}
