namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a tile's top edge.
/// </summary>
internal static class acvq
{
    public static int efqu(RasterKmlExporter.PixelBounds bounds) => bounds.YMax;
}
