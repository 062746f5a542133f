namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a tile specification's image path.
/// </summary>
internal static class acuo
{
    public static void efoq(RasterKmlExporter.TileSpec spec, string path) => spec.Path = path;
}
