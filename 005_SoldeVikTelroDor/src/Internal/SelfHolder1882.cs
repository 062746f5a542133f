using ArcGIS.Core.Data.Raster;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a raster's height.
/// </summary>
internal static class SelfHolder1882
{
    public static int duxm(Raster raster) => raster.GetHeight();
}
