namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a tile specification's width.
/// </summary>
internal static class acuq
{
    public static void efou(RasterKmlExporter.TileSpec spec, int width) => spec.Width = width;
}
