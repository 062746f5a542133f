using ArcGIS.Core.Data.Raster;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a raster's extent.
/// </summary>
internal static class SelfHolder1872
{
    public static Envelope duxk(Raster raster) => raster.GetExtent();
}
