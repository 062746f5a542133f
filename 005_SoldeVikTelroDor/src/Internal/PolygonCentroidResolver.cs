using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The centroid of a geometry.
/// </summary>
internal static class PolygonCentroidResolver
{
    public static MapPoint dzpa(IGeometryEngine engine, Geometry geometry) => engine.Centroid(geometry);
}
