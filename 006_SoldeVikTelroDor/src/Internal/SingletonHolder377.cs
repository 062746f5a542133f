using SoldeVik.TelroDor.Geoprocessing.Tools.ExportToKML;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder377
    {
        public static string ppn(RasterLayerExportInfo info) => info.ImageFormat;
    }
}
