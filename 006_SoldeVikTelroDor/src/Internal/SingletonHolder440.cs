using SoldeVik.TelroDor.Geoprocessing.Tools.ExportToKML;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder440
    {
        public static KmlLabelType puk(LabelSettings settings) => settings.LabelType;
    }
}
