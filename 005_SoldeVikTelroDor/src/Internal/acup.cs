namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a tile specification's image format.
/// </summary>
internal static class acup
{
    public static void efos(RasterKmlExporter.TileSpec spec, string format) => spec.Format = format;
}
