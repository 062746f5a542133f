namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a tile specification's first row.
/// </summary>
internal static class acut
{
    public static void efpa(RasterKmlExporter.TileSpec spec, int row) => spec.MinRow = row;
}
