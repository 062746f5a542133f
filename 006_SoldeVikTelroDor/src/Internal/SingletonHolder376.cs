using SoldeVik.TelroDor.Geoprocessing.Tools.ExportToKML;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder376
    {
        public static string ppl(RasterLayerExportInfo info) => info.Definition;
    }
}
