using SoldeVik.TelroDor.Geoprocessing.Tools.ExportToKML;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder379
    {
        public static int ppr(RasterLayerExportInfo info) => info.Height;
    }
}
