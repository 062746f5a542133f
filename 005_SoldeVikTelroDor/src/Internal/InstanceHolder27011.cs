using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The polygon a builder holds.
/// </summary>
internal static class InstanceHolder27011
{
    public static Polygon dtra(PolygonBuilderEx builder) => builder.ToGeometry();
}
