namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a tile specification's first column.
/// </summary>
internal static class acus
{
    public static void efoy(RasterKmlExporter.TileSpec spec, int column) => spec.MinColumn = column;
}
