namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a tile specification's image path.
/// </summary>
internal static class acvk
{
    public static string efqi(RasterKmlExporter.TileSpec spec) => spec.Path;
}
