using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder280
{
    public static Polyline ebdg(PolygonSetBuilder builder) => builder.ToPolyline();
}
