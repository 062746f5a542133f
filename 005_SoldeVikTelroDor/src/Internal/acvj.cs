namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a tile specification's first row.
/// </summary>
internal static class acvj
{
    public static int efqg(RasterKmlExporter.TileSpec spec) => spec.MinRow;
}
