using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets the spatial reference of a polyline or polygon builder.
/// </summary>
internal static class InstanceHolder37711
{
    public static void dtzg(PolylineBuilderEx builder, SpatialReference spatialReference) => builder.SpatialReference = spatialReference;

    public static void dtzg(PolygonBuilderEx builder, SpatialReference spatialReference) => builder.SpatialReference = spatialReference;
}
