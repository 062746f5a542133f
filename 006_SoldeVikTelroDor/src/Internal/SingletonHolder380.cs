using SoldeVik.TelroDor.Geoprocessing.Tools.ExportToKML;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder380
    {
        public static string ppt(RasterLayerExportInfo info) => info.Extent;
    }
}
