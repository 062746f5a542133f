namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a tile specification's image format.
/// </summary>
internal static class acvf
{
    public static string efpy(RasterKmlExporter.TileSpec spec) => spec.Format;
}
