namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Makes the grid of tiles a raster image is cut into.
/// </summary>
internal static class acum
{
    public static RasterKmlExporter.TileGrid efom(int width, int height, int tileSize) => new RasterKmlExporter.TileGrid(width, height, tileSize);
}
