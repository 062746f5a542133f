using SoldeVik.KML;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a ground overlay's altitude mode.
/// </summary>
internal static class acvv
{
    public static void efre(GroundOverlay overlay, AltitudeMode altitudeMode) => overlay.AltitudeMode = altitudeMode;
}
