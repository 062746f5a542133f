using SoldeVik.KML;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder036
    {
        public static AltitudeMode GetAltitudeMode(GroundOverlay overlay) => overlay.AltitudeMode;
    }
}
