using SoldeVik.TelroDor.Geoprocessing.Tools.ExportToKML;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder344
    {
        public static string pmz(FeatureLayerExportInfo info) => info.Definition;
    }
}
