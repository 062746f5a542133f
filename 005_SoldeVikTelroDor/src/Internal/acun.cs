namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Makes a tile specification.
/// </summary>
internal static class acun
{
    public static RasterKmlExporter.TileSpec efoo() => new RasterKmlExporter.TileSpec();
}
