namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a tile's pixel bounds.
/// </summary>
internal static class acvm
{
    public static RasterKmlExporter.PixelBounds efqm(RasterKmlExporter.TileGrid tiles, int column, int row) => tiles.GetTileBounds(column, row);
}
