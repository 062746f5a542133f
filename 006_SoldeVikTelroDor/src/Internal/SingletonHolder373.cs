using SoldeVik.TelroDor.Geoprocessing.Tools.ExportToKML;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder373
    {
        public static string ppf(FeatureLayerExportInfo info) => info.Name;
    }
}
