using ArcGIS.Core.Data.Raster;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder05313
{
    public static string dtai(RasterBand band) => band.GetName();
}
