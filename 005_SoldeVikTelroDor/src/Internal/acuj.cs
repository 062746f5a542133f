using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Makes the pixel grid of a raster over its extent.
/// </summary>
internal static class acuj
{
    public static PixelGrid efog(int width, int height, Envelope extent) => new PixelGrid(width, height, extent);
}
