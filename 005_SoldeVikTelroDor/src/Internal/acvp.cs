namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a tile's left edge.
/// </summary>
internal static class acvp
{
    public static int efqs(RasterKmlExporter.PixelBounds bounds) => bounds.XMin;
}
