using SoldeVik.TelroDor.Geoprocessing.Tools.ExportToKML;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder370
    {
        public static string poz(FeatureLayerExportInfo info) => info.ShapeType;
    }
}
