using SoldeVik.TelroDor.Geoprocessing.Tools.ExportToKML;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder366
    {
        public static KmlAltitudeType por(AltitudeSettings settings) => settings.AltitudeType;
    }
}
