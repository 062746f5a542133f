using SoldeVik.TelroDor.Geoprocessing.Tools.ExportToKML;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder337
    {
        public static LabelSettings pml(LabelOptions options) => KmlConverter.ToKmlLabelStyle(options);
    }
}
