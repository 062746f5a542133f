using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The boundary of a polygon (a polyline), or null for none.
/// </summary>
internal static class InstanceHolder182
{
    public static Geometry eavm(Polygon polygon) => polygon == null ? null : GeometryEngine.Instance.Boundary(polygon);
}
