using SoldeVik.TelroDor.Geoprocessing.Tools.ExportToKML;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder340
    {
        public static KmlLabelPointsLocation pmr(LabelSettings settings) => settings.PointsLocation;
    }
}
