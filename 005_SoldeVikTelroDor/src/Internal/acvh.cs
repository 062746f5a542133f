namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a tile specification's height.
/// </summary>
internal static class acvh
{
    public static int efqc(RasterKmlExporter.TileSpec spec) => spec.Height;
}
