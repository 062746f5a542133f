using SoldeVik.TelroDor.Geoprocessing.Tools.ExportToKML;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder378
    {
        public static int ppp(RasterLayerExportInfo info) => info.Width;
    }
}
