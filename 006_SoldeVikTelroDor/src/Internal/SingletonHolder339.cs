using SoldeVik.TelroDor.Geoprocessing.Tools.ExportToKML;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder339
    {
        public static TimeSettings pmp(TimeOptions options) => KmlConverter.ToKmlTimeSpanFromOptions(options);
    }
}
