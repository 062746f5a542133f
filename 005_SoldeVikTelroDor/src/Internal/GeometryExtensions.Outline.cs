using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static partial class GeometryExtensions
{
    /// <summary>
    /// The polyline through a polygon's rings, part for part (a polyline as it is; null for another geometry).
    /// </summary>
    public static Polyline ToPolyline(this Geometry geometry)
    {
        if (geometry is Polyline polyline)
            return polyline;
        if (geometry is not Polygon polygon)
            return null;
        PolylineBuilderEx builder = new PolylineBuilderEx(polygon.SpatialReference) { HasZ = polygon.HasZ, HasM = polygon.HasM };
        builder.AddParts(polygon.Parts);
        return builder.ToGeometry();
    }
}
