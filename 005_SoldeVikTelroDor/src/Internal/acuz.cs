namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Makes a tile's pixel bounds.
/// </summary>
internal static class acuz
{
    public static RasterKmlExporter.PixelBounds efpm() => new RasterKmlExporter.PixelBounds();
}
