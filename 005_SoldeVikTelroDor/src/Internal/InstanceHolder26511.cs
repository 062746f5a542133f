using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets whether a polyline or polygon builder makes m-aware geometries.
/// </summary>
internal static class InstanceHolder26511
{
    public static void dtqq(PolylineBuilderEx builder, bool hasM) => builder.HasM = hasM;

    public static void dtqq(PolygonBuilderEx builder, bool hasM) => builder.HasM = hasM;
}
