using SoldeVik.TelroDor.Geoprocessing.Tools.ExportToKML;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder382
    {
        public static string ppx(RasterLayerExportInfo info) => info.Name;
    }
}
