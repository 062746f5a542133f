using SoldeVik.TelroDor.Geoprocessing.Tools.ExportToKML;
using SoldeVik.TelroDor.Geoprocessing.Data;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder374
    {
        public static GPField[] pph(FeatureLayerExportInfo info) => info.Fields;
    }
}
