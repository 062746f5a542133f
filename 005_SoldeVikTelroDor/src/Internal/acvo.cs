namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a tile's bottom edge.
/// </summary>
internal static class acvo
{
    public static int efqq(RasterKmlExporter.PixelBounds bounds) => bounds.YMin;
}
