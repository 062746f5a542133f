namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The layer a raster source stands for.
/// </summary>
internal static class aern
{
    public static ILayer ejio(RasterSource source) => source.Layer;
}
