using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets whether a polyline or polygon builder makes z-aware geometries.
/// </summary>
internal static class InstanceHolder26411
{
    public static void dtqo(PolylineBuilderEx builder, bool hasZ) => builder.HasZ = hasZ;

    public static void dtqo(PolygonBuilderEx builder, bool hasZ) => builder.HasZ = hasZ;
}
