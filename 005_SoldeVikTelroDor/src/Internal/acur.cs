namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a tile specification's height.
/// </summary>
internal static class acur
{
    public static void efow(RasterKmlExporter.TileSpec spec, int height) => spec.Height = height;
}
