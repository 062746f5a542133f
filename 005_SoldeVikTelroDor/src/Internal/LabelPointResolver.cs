using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The label point of a geometry.
/// </summary>
internal static class LabelPointResolver
{
    public static MapPoint dzoq(IGeometryEngine engine, Geometry geometry) => engine.LabelPoint(geometry);
}
