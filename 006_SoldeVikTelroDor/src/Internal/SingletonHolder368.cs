using SoldeVik.TelroDor.Geoprocessing.Tools.ExportToKML;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder368
    {
        public static KmlTimeType pov(TimeSettings settings) => settings.TimeType;
    }
}
