using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The coordinate system of a raster tool's output.
/// </summary>
internal static class ToolOptionReader
{
    public static SpatialReference Read(RasterDatasetInfo info) => info.CoordinateSystem;
}
