using ArcGIS.Core.Data.Raster;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a raster's width.
/// </summary>
internal static class SelfHolder2622
{
    public static int dvde(Raster raster) => raster.GetWidth();
}
