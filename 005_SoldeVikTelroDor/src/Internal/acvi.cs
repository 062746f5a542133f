namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a tile specification's first column.
/// </summary>
internal static class acvi
{
    public static int efqe(RasterKmlExporter.TileSpec spec) => spec.MinColumn;
}
