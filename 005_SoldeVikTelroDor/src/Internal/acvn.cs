namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a tile's right edge.
/// </summary>
internal static class acvn
{
    public static int efqo(RasterKmlExporter.PixelBounds bounds) => bounds.XMax;
}
