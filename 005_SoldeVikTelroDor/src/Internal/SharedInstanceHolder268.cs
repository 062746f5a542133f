using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The statistics of the pixels inside a polygon.
/// </summary>
internal static class SharedInstanceHolder268
{
    public static IStatistics Compute(ZonePixelProcessor processor, Polygon polygon) => processor.ComputeZoneStatistics(polygon);
}
