using SoldeVik.TelroDor.Geoprocessing.Tools.ExportToKML;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder338
    {
        public static AltitudeSettings pmn(AltitudeOptions options) => KmlConverter.ToKmlAltitudeFromOptions(options);
    }
}
