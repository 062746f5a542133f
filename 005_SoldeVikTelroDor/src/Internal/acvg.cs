namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a tile specification's width.
/// </summary>
internal static class acvg
{
    public static int efqa(RasterKmlExporter.TileSpec spec) => spec.Width;
}
