using ArcGIS.Core.Data.Raster;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a raster layer's raster.
/// </summary>
internal static class SelfHolder1352
{
    public static Raster dutk(BasicRasterLayer layer) => layer.GetRaster();
}
